/*
 * Checks the main window right after start, before any supply is connected: its three tab pages by
 * name, the version label, the logo image, the disabled program controls and the Connect caption.
 */
using System.Windows.Forms;
using Xunit;

namespace Program_Software.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheWindowStartsWithThreeTabsTheVersionAndTheLogo()
        {
            using (var app = new App())
            {
                var tabs = app.Get<TabControl>("tabMain");
                Assert.Equal(new[] { "tabPage1", "tabPage2", "tabPage3" }, app.Run(() => new[] { tabs.TabPages[0].Name, tabs.TabPages[1].Name, tabs.TabPages[2].Name }));
                Assert.Equal("Version 1.6.5", app.Text("lbVersion"));
                Assert.NotNull(app.Run(() => app.Get<PictureBox>("pictureBox1").Image));
                // nothing is connected yet: the two other pages wait for a supply
                Assert.False(app.Run(() => app.Get<Button>("btnNew").Enabled));
                Assert.Equal("Connect", app.Text("btnConnect"));
            }
        }
    }
}
