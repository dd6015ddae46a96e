/*
 * Holds a named page layout: a prototype, sliding limits, optional page shifts and a list of area
 * entries matched to fields by exact, case-sensitive name. The area methods keep names and the
 * Anchor references between areas in step, and UpdateAreas brings the list in line with a set of
 * fields. FromXml always resets page shifts and areas and overwrites the other settings only where
 * attributes are present. ToXml writes everything back with invariant-culture numbers and a comma
 * list of page shifts.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    public class MdxLayout
    {
        private string name = "";
        private string prototype = "";

        /// <summary>
        /// These defaults hold until a setter or FromXml changes them, and FromXml keeps them when
        /// the sliding attributes are absent.
        /// </summary>
        private float slidingTop = 1;
        private float slidingBottom = 5;

        /// <summary>
        /// Null means no page shifts. PageShifts hands out and takes in this same array.
        /// </summary>
        int[] pageShift = null;


        private List<MdxFieldLayout> areas = new List<MdxFieldLayout>();

        public MdxLayout(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Prototype
        {
            get { return prototype; }
            set { prototype = value; }
        }

        public float SlidingTop
        {
            get { return slidingTop; }
            set { slidingTop = value; }
        }

        public float SlidingBottom
        {
            get { return slidingBottom; }
            set { slidingBottom = value; }
        }

        public int[] PageShifts
        {
            get { return pageShift; }
            set { pageShift = value; }
        }

        /// <summary>
        /// Returns the first area whose name equals the given one exactly, or null if none does.
        /// </summary>
        public MdxFieldLayout GetArea(string name)
        {
            foreach (MdxFieldLayout area in areas)
            {
                if (area.Name == name) return area;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when an area with that name already exists, so two calls add only one area.
        /// Only Name is set on the new entry.
        /// </summary>
        public void AddArea(string name)
        {
            foreach (MdxFieldLayout area in areas)
            {
                if (area.Name == name) return;
            }
            MdxFieldLayout newLayout = new MdxFieldLayout();
            newLayout.Name = name;
            areas.Add(newLayout);
        }

        /// <summary>
        /// Removes only the first area with this name. It then clears Anchor on every remaining
        /// area that named it, and this clearing runs even when no area was removed.
        /// </summary>
        public void DeleteArea(string name)
        {

            MdxFieldLayout tod = null;


            foreach (MdxFieldLayout i in areas)
            {
                MdxFieldLayout m = (MdxFieldLayout)i;
                if (m.Name == name)
                {
                    tod = m;
                    break;
                }
            }
            if (tod != null)
            {
 

              areas.Remove(tod);

            }

            foreach (MdxFieldLayout i in areas)
            {
                MdxFieldLayout m = (MdxFieldLayout)i;
                if (m.Anchor == name) m.Anchor = "";
            }

        }

        /// <summary>
        /// Renames every area with the old name, not just the first, and moves anchors in the same
        /// pass. Nothing stops newName from matching another area.
        /// </summary>
        public void RenameArea(string oldName, string newName)
        {
            foreach (MdxFieldLayout area in areas)
            {
                if (area.Name == oldName)
                {
                    area.Name = newName;
                }

                if (area.Anchor == oldName)
                {
                    area.Anchor = newName;
                }
            }

        }

        /// <summary>
        /// Keeps the existing areas whose names match a field, in their current order, then appends
        /// a new area for each field without one, in field order. For areas A, B, X and fields B,
        /// C, A the result is A, B, C: X is dropped, A and B keep their settings and C is new. Two
        /// fields both named C with no area get two new entries.
        /// </summary>
        public void UpdateAreas(MdxField[] fields)
        {
            List<MdxFieldLayout> tmp = new List<MdxFieldLayout>();
            foreach (MdxFieldLayout area in areas)
            {
                foreach (MdxField field in fields) {
                    if (field.Name == area.Name) {
                        tmp.Add(area);
                        break;
                    }
                }
            }
            foreach (MdxField field in fields)
            {
                bool found = false;
                foreach (MdxFieldLayout area in areas)
                {
                    //another field layout is found
                    //accept the existing layout entry instead of creating a new one
                    if (field.Name == area.Name) {
                        found = true;
                        break;
                    }
                }

                //position required for this field has not been found so a new position entry ought to be created
                if (!found) {
                    MdxFieldLayout newLayout = new MdxFieldLayout();
                    newLayout.Name = field.Name;
                    tmp.Add(newLayout);
                }
            }

            // A new list replaces the old one, so a list taken from Areas before this call no
            // longer belongs to the layout.
            areas = tmp;
        }

        public List<MdxFieldLayout> Areas
        {
            get { return areas; }
        }

        public void FromXml(XmlElement xe)
        {
            if (xe.HasAttribute("name")) name = xe.Attributes["name"].Value;
            if (xe.HasAttribute("prototype")) prototype = xe.Attributes["prototype"].Value;
            // With InvariantCulture a dot is the decimal separator whatever the machine culture,
            // so "1.5" reads as 1.5.
            if (xe.HasAttribute("sliding-top")) slidingTop = float.Parse(xe.Attributes["sliding-top"].Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
            if (xe.HasAttribute("sliding-bottom")) slidingBottom = float.Parse(xe.Attributes["sliding-bottom"].Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

            // Reset first, so a missing or empty page-shift attribute leaves no shifts from an
            // earlier load.
            pageShift = null;

            if (xe.HasAttribute("page-shift"))
            {
                string s = xe.Attributes["page-shift"].Value;
                if (s.Length > 0)
                {
                    // Each comma-separated part must parse as an int, e.g. "2,-1,0" gives [2, -1,
                    // 0], while an empty part as in "1,,2" makes int.Parse throw FormatException.
                    string[] ss = xe.Attributes["page-shift"].Value.Split(',');
                    pageShift = new int[ss.Length];
                    for (int i = 0; i < ss.Length; i++)
                    {
                        pageShift[i] = int.Parse(ss[i]);
                    }
                }

            }

            // Areas are always cleared, so an element without an areas child leaves the layout
            // with none.
            areas.Clear();

            XmlElement areasElement = xe["areas"];

            if (areasElement != null) {

                // Child nodes that are not elements, such as comments, are skipped. Child elements
                // with other names are skipped.
                foreach(XmlNode areaNode in areasElement.ChildNodes) {
                    XmlElement areaElement = areaNode as XmlElement;
                    if (areaElement != null && areaElement.Name == "area") {
                        MdxFieldLayout newArea = new MdxFieldLayout();
                        newArea.LoadXml(areaElement);
                        this.areas.Add(newArea);
                    }
                }
 
            }
        }

        public void ToXml(XmlElement xe)
        {
            // Each attribute is created only if it is missing and is then overwritten, so calling
            // ToXml again on the same element updates it in place.
            if (!xe.HasAttribute("name")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("name"));
            xe.Attributes["name"].Value = name;

            if (!xe.HasAttribute("prototype")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("prototype"));
            xe.Attributes["prototype"].Value = prototype;

            if (!xe.HasAttribute("sliding-top")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("sliding-top"));
            xe.Attributes["sliding-top"].Value = slidingTop.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!xe.HasAttribute("sliding-bottom")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("sliding-bottom"));
            xe.Attributes["sliding-bottom"].Value = slidingBottom.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (!xe.HasAttribute("page-shift")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("page-shift"));
            // The value starts empty, so a null pageShift is saved as an empty value, which
            // FromXml reads back as null.
            xe.Attributes["page-shift"].Value = "";

            if (pageShift != null)
            {
                string s = "";
                foreach (int i in pageShift)
                {
                    // Each value gets a leading comma, and the first one is trimmed after the
                    // loop: [2, -1] builds ",2,-1" and is saved as "2,-1". An empty array is saved
                    // as an empty value and reloads as null.
                    s = s + "," + i.ToString();
                }
                xe.Attributes["page-shift"].Value = s.Trim(',');
            }

            XmlElement areasElement = xe.OwnerDocument.CreateElement("areas");

            foreach(MdxFieldLayout area in areas) {
                XmlElement newArea = xe.OwnerDocument.CreateElement("area");
                area.SaveXml(newArea);

                areasElement.AppendChild(newArea);
            }

            // Replaces the first existing areas element, which is the one FromXml reads, or
            // appends a new one if there is none.
            XmlElement oldAreasElement = xe["areas"];
            if (oldAreasElement != null) xe.ReplaceChild(areasElement, oldAreasElement);
            else xe.AppendChild(areasElement);
        }

        public override string ToString()
        {
            return name;
        }


    }
}
