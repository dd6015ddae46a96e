/*
 * Reads and writes anchoring settings for pages. The page-level anchor (enabled, search, page
 * area, wild, text) is kept as attributes on one element, and the search anchors are kept as its
 * child elements. Load turns each child into an Anchor, leaves out any whose area is the page
 * area, sorts each anchor's linked area names, and then sorts the anchors by area. Save writes the
 * same shape back, with each linked area as an 'anchored' element inside 'areas'. Booleans are
 * stored as the strings 'yes' and 'no'.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    public class Anchorage
    {
        private bool boolPageAnchorage;
        private bool boolSearchAnchorage;
        private string strPageArea;
        private string strPageText;
        private bool boolPageWild;
        /// <summary>
        /// Search anchors other than the page-area one, sorted by area once Load has run. This
        /// stays null until Load or the setter assigns it, and Save checks for that.
        /// </summary>
        private Anchor[] anchors;

        public bool PageAnchorage
        {
            get { return boolPageAnchorage; }
            set { boolPageAnchorage = value; }
        }

        public bool SearchAnchorage
        {
            get { return boolSearchAnchorage; }
            set { boolSearchAnchorage = value; }
        }

        public string PageArea
        {
            get { return strPageArea; }
            set { strPageArea = value; }
        }

        public string PageText
        {
            get { return strPageText; }
            set { strPageText = value; }
        }

        public bool PageWild
        {
            get { return boolPageWild; }
            set { boolPageWild = value; }
        }

        public Anchor[] SearchAnchors
        {
            get { return anchors; }
            set { anchors = value; }
        }

        /// <summary>
        /// Only the 'enabled' attribute is required here; without it the indexer returns null and
        /// reading Value throws. The other page attributes fall back to '' or false. On each
        /// anchor, a missing area or text attribute, or a missing 'areas' child, also throws.
        /// </summary>
        public void Load(XmlElement xe)
        {
            // Any value other than exactly 'yes', including 'Yes', reads as false.
            PageAnchorage = xe.Attributes["enabled"].Value == "yes";
            if (xe.HasAttribute("search")) SearchAnchorage = xe.Attributes["search"].Value == "yes";
            else SearchAnchorage = false;
            if (xe.HasAttribute("page")) PageArea = xe.Attributes["page"].Value;
            else PageArea = "";
            if (xe.HasAttribute("wild")) PageWild = xe.Attributes["wild"].Value == "yes";
            else PageWild = false;
            if (xe.HasAttribute("text")) PageText = xe.Attributes["text"].Value;
            else PageText = "";
            List<Anchor> lst = new List<Anchor>();
            // Every child node is cast to XmlElement, so a comment or text node under the element
            // throws InvalidCastException.
            foreach (XmlElement xanc in xe.ChildNodes)
            {
                Anchor anc = new Anchor();
                anc.Area = xanc.Attributes["area"].Value;
                anc.Text = xanc.Attributes["text"].Value;
                // An anchor without a pages attribute gets the range string '1-$'.
                anc.Pages = "1-$";
                if (xanc.HasAttribute("pages")) anc.Pages = xanc.Attributes["pages"].Value;
                List<string> sa = new List<string>();
                // An anchor on the page area itself is left out of SearchAnchors. For example,
                // with page='P' and children for areas 'P' and 'Q', only 'Q' is kept.
                if (anc.Area != PageArea)
                {
                    foreach (XmlElement xarea in xanc["areas"].ChildNodes)
                        sa.Add(xarea.Attributes["name"].Value);
                    // Linked names are stored sorted, so children naming 'Z' then 'A' give
                    // Anchored = 'A', 'Z'.
                    sa.Sort();
                    anc.Anchored = sa.ToArray();
                    lst.Add(anc);
                }
                else anc.Text = PageText;
            }
            // Sorting uses Anchor.CompareTo, so anchors end up ordered by area name whatever their
            // order in the XML.
            lst.Sort();
            SearchAnchors = lst.ToArray();
        }

        /// <summary>
        /// Appends to xe without clearing it, so calling Save twice on the same element adds the
        /// anchors twice. Every page attribute is written, even when empty.
        /// </summary>
        public void Save(XmlDocument xd, XmlElement xe)
        {
            XmlAttribute attEnabled = xd.CreateAttribute("enabled");
            attEnabled.Value = PageAnchorage ? "yes" : "no";
            xe.Attributes.Append(attEnabled);
            XmlAttribute attSearch = xd.CreateAttribute("search");
            attSearch.Value = SearchAnchorage ? "yes" : "no";
            xe.Attributes.Append(attSearch);
            XmlAttribute attArea = xd.CreateAttribute("page");
            attArea.Value = PageArea;
            xe.Attributes.Append(attArea);
            XmlAttribute attWild = xd.CreateAttribute("wild");
            attWild.Value = PageWild ? "yes" : "no";
            xe.Attributes.Append(attWild);
            XmlAttribute attText = xd.CreateAttribute("text");
            attText.Value = PageText;
            xe.Attributes.Append(attText);
            // A null SearchAnchors writes no anchor children. Each anchor written needs a non-null
            // Anchored array for the inner loop.
            if (SearchAnchors != null)
            {
                foreach (Anchor anc in SearchAnchors)
                {
                    XmlElement xanc = xd.CreateElement("anchor");
                    XmlAttribute attArea1 = xd.CreateAttribute("area");
                    attArea1.Value = anc.Area;
                    xanc.Attributes.Append(attArea1);
                    XmlAttribute attText1 = xd.CreateAttribute("text");
                    attText1.Value = anc.Text;
                    xanc.Attributes.Append(attText1);
                    XmlAttribute attPages = xd.CreateAttribute("pages");
                    attPages.Value = anc.Pages;
                    xanc.Attributes.Append(attPages);
                    // Each linked area becomes an 'anchored' element. Load reads any element under
                    // 'areas' by its name attribute, so the saved form loads back.
                    XmlElement xa = xd.CreateElement("areas");
                    foreach (string anch in anc.Anchored)
                    {
                        XmlElement xnam = xd.CreateElement("anchored");
                        XmlAttribute attName = xd.CreateAttribute("name");
                        attName.Value = anch;
                        xnam.Attributes.Append(attName);
                        xa.AppendChild(xnam);
                    }
                    xanc.AppendChild(xa);
                    xe.AppendChild(xanc);
                }
            }
        }
    }
}
