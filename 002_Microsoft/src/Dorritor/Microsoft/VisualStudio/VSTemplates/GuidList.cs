/*
 * Holds two fixed Guid values as static read-only fields, reached through the type because the
 * private constructor blocks instances.
 */
using System;

namespace Dorritor.Microsoft.VisualStudio.VSTemplates
{
    class GuidList
    {
        private GuidList()
        {
        }

        public static readonly Guid guidMicrosoft_VisualStudio_VSTemplatesPkg = new Guid("{f1e4cfca-4573-4345-8718-7bde2b1f0be8}");
        public static readonly Guid guidMicrosoft_VisualStudio_VSTemplatesCmdSet = new Guid("{2309943c-0030-43d9-94e4-bfdff59afab3}");
    };
}
