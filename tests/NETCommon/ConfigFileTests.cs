/*
 * Tests a ConfigFile subclass with typed properties. Loading a missing file gives the declared
 * defaults, Save and Load round-trip changed values and a section's raw XML through a file in a
 * not-yet-existing folder, and values that cannot be parsed fall back to their defaults.
 */
using System.Drawing;
using System.IO;
using System.Xml;
using AppConfig;
using Xunit;

namespace renteBex.Tests.NETCommon
{
    public class ConfigFileTests
    {
        class Config : ConfigFile
        {
            public ConfigSection General { get; private set; }
            public ConfigSection Folders { get; private set; }

            protected override string ApplicationName { get { return "test app"; } }

            protected override void InitConfig()
            {
                base.InitConfig();
                // The test expects folders, unlike general, to expose an XmlElement right after
                // loading a missing file.
                General = AddSection("general", false, "General");
                Folders = AddSection("folders", true, "");
                General.AddProperty("name", typeof(string), "def");
                General.AddProperty("on", typeof(bool), true);
                General.AddProperty("count", typeof(int), 2);
                General.AddProperty("rect", typeof(string), "");
            }
        }

        [Fact]
        public void SaveAndLoad_KeepsValuesAndSectionContent()
        {
            // "sub" does not exist yet; the test expects Save to create it.
            string file = Path.Combine(TestUtil.NewTempDir(), "sub", "config.xml");
            Config c = new Config();
            // a missing file gives the defaults
            c.Load(file);
            Assert.Equal("def", c.General["name"].StringValue);
            Assert.True(c.General["on"].BoolValue);
            Assert.Equal(2, c.General["count"].IntValue);
            Assert.Equal(Rectangle.Empty, c.General["rect"].RectValue);
            Assert.Null(c.General.XmlElement);

            c.General["name"].StringValue = "x";
            c.General["on"].BoolValue = false;
            // A negative value checks that the sign survives the round trip.
            c.General["count"].IntValue = -5;
            c.General["rect"].RectValue = new Rectangle(1, 2, 300, 400);
            // Section content written as raw XML rather than through properties.
            c.Folders.XmlElement.InnerXml = "<folders><folder>a</folder></folders>";
            c.Save(file);

            Config d = new Config();
            d.Load(file);
            Assert.Equal("x", d.General["name"].StringValue);
            Assert.False(d.General["on"].BoolValue);
            Assert.Equal(-5, d.General["count"].IntValue);
            Assert.Equal(new Rectangle(1, 2, 300, 400), d.General["rect"].RectValue);
            XmlElement folders = d.Folders.XmlElement["folders"];
            Assert.NotNull(folders);
            Assert.Equal("a", folders["folder"].InnerText);
        }

        [Fact]
        public void Load_BadValueFallsBackToDefault()
        {
            string file = Path.Combine(TestUtil.NewTempDir(), "config.xml");
            // "many" is no int and "maybe" no bool, so the test expects the defaults 2 and true.
            File.WriteAllText(file, "<configuration><general><count>many</count><on>maybe</on></general></configuration>");
            Config c = new Config();
            c.Load(file);
            Assert.Equal(2, c.General["count"].IntValue);
            Assert.True(c.General["on"].BoolValue);
        }
    }
}
