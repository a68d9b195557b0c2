using System.Windows.Forms;
using Microsoft.WizardFramework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class WizardFrameworkTests
    {
        [Fact]
        public void Smoke()
        {
            var form = new WizardForm();
            var page = new WizardPage(form) { Id = "a", Headline = "A" };
            form.AddPage(page);
            form.Shown += (s, e) => form.OnFinish();
            form.Start();
            Assert.Equal(1, form.PageCount);
        }
    }
}
