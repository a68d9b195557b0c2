/*
 * Central table of layout sizes, colors and fonts for wizard forms. Properties are recomputed on
 * every read, so those that test SystemInformation.HighContrast follow a change of contrast mode.
 * The fonts start as menu-font variants; CreateFonts swaps in the wizard's environment font and
 * rebuilds the four styled fonts, so it must run before the InitFont helpers for controls to get
 * that font.
 */
namespace Microsoft.WizardFramework
{
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    // Shared VS constants and settings
    [ComVisible(false)]
    static class WizardSettings
    {
        #region Dimensions
        public static int FormWidthStandard => 500;

        public static int FormHeightStandard => 300;

        /// <summary>
        /// Both high-contrast widths, here and in FormMinimumWidth, are 150 larger than the normal
        /// ones; 650 equals FormWidthStandard 500 plus OrientationPanelWidth 150.
        /// </summary>
        public static int FormWidthWithOrientationPanel => SystemInformation.HighContrast ? 800 : 650;

        public static int FormHeightWithOrientationPanel => 300;

        public static int FormMinimumWidth => SystemInformation.HighContrast ? 730 : 580;

        #endregion

        #region Orientation Panel settings

        public static int OrientationPanelWidth => 150;

        public static int OrientationPanelMarginTop => 12;

        public static int OrientationPanelMarginBottom => 12;

        public static int OrientationPanelStepHeight => 18;

        public static int OrientationPanelStepMinimumHeight => 18;

        public static int OrientationPanelStepMaximumHeight => 1000;

        public static int OrientationPanelStepSeparator => 4;

        public static int OrientationPanelStepMarginLeft => 10;

        public static int OrientationPanelStepMarginTop => 0;

        public static int OrientationPanelStepMarginRight => 10;

        public static int OrientationPanelStepMarginBottom => 0;

        public static Color OrientationPanelBackgroundColorSelected => SystemColors.GrayText;

        public static Color OrientationPanelBackgroundColorNormal => SystemInformation.HighContrast ? SystemColors.ButtonFace : SystemColors.ButtonHighlight;

        public static Color OrientationPanelForegroundColor => SystemColors.ControlText;

        /// <summary>
        /// Offset grows linearly, e.g. two indentations give 2 × 16 = 32 pixels.
        /// </summary>
        public static int OrientationPanelPixelsPerIndentation => 16;
        #endregion

        #region Button bar settings
        public static int ButtonBarMarginTop => 12;
        #endregion

        #region Content Panel settings

        /// <summary>
        /// A twip is 1/1440 inch, so 288 twips is 0.2 inch.
        /// </summary>
        public static int SummaryIndentationTwips => 288;

        #endregion

        #region Fonts

        /// <summary>
        /// Fallbacks until CreateFonts runs: each styled font is the menu font with exactly that
        /// one style.
        /// </summary>
        static Font _environmentFont = SystemFonts.MenuFont;

        static Font _fontRegular = new Font(SystemFonts.MenuFont, FontStyle.Regular);

        static Font _fontItalic = new Font(SystemFonts.MenuFont, FontStyle.Italic);

        static Font _fontBold = new Font(SystemFonts.MenuFont, FontStyle.Bold);

        static Font _fontUnderline = new Font(SystemFonts.MenuFont, FontStyle.Underline);

        public static Font EnvironmentFont
        {
            get { return _environmentFont; }
            // Setting this leaves the four styled fonts unchanged.
            set { _environmentFont = value; }
        }

        public static void CreateFonts(WizardForm wizard)
        {
            // The wizard may replace the font through the ref argument; the styled fonts below
            // derive from whatever it leaves.
            wizard.GetEnvironmentFont(ref _environmentFont);
            _fontRegular = new Font(_environmentFont, FontStyle.Regular);
            // Unlike the regular font, which forces plain style, these keep the environment font's
            // own style bits and add one, so a bold environment font yields bold italic here.
            _fontItalic = new Font(_environmentFont, _environmentFont.Style | FontStyle.Italic);
            _fontBold = new Font(_environmentFont, _environmentFont.Style | FontStyle.Bold);
            _fontUnderline = new Font(_environmentFont, _environmentFont.Style | FontStyle.Underline);
        }

        public static Font FontRegular => _fontRegular;
        public static Font FontItalic => _fontItalic;
        public static Font FontBold => _fontBold;
        public static Font FontUnderlined => _fontUnderline;

        public static void InitFontRegular(Control ctrl) => ctrl.Font = _fontRegular;
        public static void InitFontItalic(Control ctrl) => ctrl.Font = _fontItalic;
        public static void InitFontBold(Control ctrl) => ctrl.Font = _fontBold;
        public static void InitFontUnderlined(Control ctrl) => ctrl.Font = _fontUnderline;

        #endregion
    }
}
