/*
 * Round-trips a small XmlDataObjectsEx collection through an XML string and through a file. It
 * also checks that ElementRW falls back to the given defaults when child elements are missing or
 * cannot be parsed. Item reads and writes one child element per field. Items names the collection
 * and item elements and creates empty Items while reading.
 */
using System;
using System.Xml;
using NETCommon.DataAccessLayer;
using Xunit;

namespace renteBex.Tests.NETCommon
{
    public class XmlDataTests
    {
        class Item : XmlDataObject
        {
            public string Name = "";
            public bool Enabled;
            public int Count;
            public float Scale;
            public DateTime When;

            public override void ReadFromXml(XmlElement el)
            {
                ElementRW e = new ElementRW(el);
                Name = e.GetString("name");
                // The second argument is used when the element is missing or cannot be parsed, as
                // the defaults test asserts for count (7) and scale (100).
                Enabled = e.GetBool("enabled", true);
                Count = e.GetInt32("count", 7);
                Scale = e.GetFloat("scale", 100f);
                When = e.GetDateTime("when");
            }

            public override void WriteToXml(XmlWriter writer, bool writeElement)
            {
                using (ElementRW e = new ElementRW(writer, writeElement ? "item" : ""))
                {
                    e.WriteString("name", Name);
                    e.WriteBool("enabled", Enabled);
                    e.WriteInt32("count", Count);
                    e.WriteFloat("scale", Scale);
                    e.WriteDateTime("when", When);
                }
            }
        }

        class Items : XmlDataObjectsEx<Item>
        {
            protected override string ElementName { get { return "item"; } }
            protected override string CollectionName { get { return "items"; } }
            public override Item CreateElement() { return new Item(); }
        }

        [Fact]
        public void Collection_RoundTripsThroughXmlAndFile()
        {
            Items items = new Items();
            DateTime when = new DateTime(2024, 2, 29, 13, 45, 10, DateTimeKind.Local);
            // The name holds XML markup characters, so the round trip checks that they are escaped
            // on writing and restored on reading; the second item leaves When at its default.
            items.Add(new Item { Name = "a<&>", Enabled = false, Count = -3, Scale = 12.5f, When = when });
            items.Add(new Item { Name = "b", Enabled = true, Count = 0, Scale = 0f });

            XmlDocument doc = new XmlDocument();
            // The collection text is wrapped in a section root so the document parses and the
            // items element can be found under it.
            doc.LoadXml("<section>" + items.ToXml(ConformanceLevel.Document, true) + "</section>");
            Items back = new Items();
            back.ReadFromXml(doc.DocumentElement["items"]);
            Assert.Equal(2, back.Count);
            Assert.Equal("a<&>", back[0].Name);
            Assert.False(back[0].Enabled);
            Assert.Equal(-3, back[0].Count);
            Assert.Equal(12.5f, back[0].Scale);
            Assert.Equal(when, back[0].When);

            string file = System.IO.Path.Combine(TestUtil.NewTempDir(), "items.xml");
            items.ToFile(file);
            Items fromFile = new Items();
            // The placeholder item shows that FromFile replaces what the collection held: only the
            // two names from the file remain.
            fromFile.Add(new Item());
            fromFile.FromFile(file);
            Assert.Equal(new[] { "a<&>", "b" }, Array.ConvertAll(fromFile.ToArray(), i => i.Name));
        }

        [Fact]
        public void ElementRW_MissingOrBadFieldsGiveDefaults()
        {
            XmlDocument doc = new XmlDocument();
            // count holds "x", which does not parse, so it falls back to 7; name, scale and when
            // are missing; enabled is "0" and comes back false despite the default of true.
            doc.LoadXml("<item><count>x</count><enabled>0</enabled></item>");
            Item i = new Item();
            i.ReadFromXml(doc.DocumentElement);
            Assert.Equal("", i.Name);
            Assert.False(i.Enabled);
            Assert.Equal(7, i.Count);
            Assert.Equal(100f, i.Scale);
            Assert.Equal(DateTime.MinValue, i.When);
        }
    }
}
