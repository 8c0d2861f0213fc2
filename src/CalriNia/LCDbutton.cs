/*
 * Keeps an LCD page layout in one static XmlDocument under an lcdsave root. Button entries sit in
 * lcdbuttonGroup and time entries in lcdtimeGroup, next to single elements for the background
 * image, LCD size, background color and border color. A constructor either starts an empty
 * document or loads one from a file. Write methods then add or replace elements by name, and read
 * methods parse the comma-separated attribute text back into struct_LCD_button, struct_LCD_time,
 * Size and Color values, falling back to defaults on missing or malformed data. creatxml saves the
 * document, and writer and reader formats must change together.
 */
namespace CalriNia
{
    using LCDpingbianji;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using static CalriNia.Form1;

    /// <summary>
    /// Every method reads or writes the static tempxml rather than per-instance state, so all
    /// instances act on one document and the most recent constructor call decides what it holds.
    /// </summary>
    internal class LCDbutton
    {
        /// <summary>
        /// These constants are the element and attribute names of the saved XML, and readers look
        /// attributes up by these exact strings. Renaming one makes files written earlier fail that
        /// lookup, and the affected read method then returns its defaults or a partly filled
        /// result.
        /// </summary>
        private const string tempxmlname = "tempxml.xml";
        private const string lcdsave = "lcdsave";
        private const string lcdbuttonGroup = "lcdbuttonGroup";
        private const string lcdtimeGroup = "lcdtimeGroup";
        private const string lcdbackimage = "lcdbackimage";
        private const string lcdsize = "lcdsize";
        private const string lcdbordercolor = "lcdbordercolor";
        private const string lcdbackcolor = "lcdbackcolor";
        private const string path = "path";
        private const string color = "color";
        private const string bordercolorpath = "bordercolorpath";
        private const string bordercolorindex = "bordercolorindex";
        private const string name = "name";
        private const string buttonindex = "buttonindex";
        private const string percent = "percent";
        private const string location_text = "location_text";
        private const string size_text = "size_text";
        private const string text = "text";
        private const string label2 = "label2";
        private const string label2size = "label2size";
        private const string textalign = "textalign";
        private const string text_font = "text_font";
        private const string text_color = "text_color";
        private const string text_color_path = "text_color_path";
        private const string text_color_index = "text_color_index";
        private const string location_out = "location_out";
        private const string size_out = "size_out";
        private const string text_out = "text_out";
        private const string text_out_color = "text_out_color";
        private const string text_out_color_path = "text_out_color_path";
        private const string text_out_color_index = "text_out_color_index";
        private const string location_Enter = "location_Enter";
        private const string size_Enter = "size_Enter";
        private const string text_Enter = "text_Enter";
        private const string text_Enter_color = "text_Enter_color";
        private const string text_Enter_color_path = "text_Enter_color_path";
        private const string text_Enter_color_index = "text_Enter_color_index";
        private const string image_path_back = "image_path_back";
        private const string size = "size";
        private const string location = "location";
        private const string com = "com";
        private const string coma = "coma";
        private const string comb = "comb";
        private const string comcontinuea = "comcontinuea";
        private const string comcontinueb = "comcontinueb";
        private const string comnameb = "comnameb";
        private const string comnamea = "comnamea";
        private const string comaCyclestime = "comaCyclestime";
        private const string combCyclestime = "combCyclestime";
        private const string comanointerferential = "comanointerferential";
        private const string combnointerferential = "combnointerferential";
        private const string comatimes = "comatimes";
        private const string combtimes = "combtimes";
        private const string folder_path = "folder_path";
        private const string image_path = "image_path";
        private const string tubiaopath = "tubiaopath";
        private const string tubiaoname = "tubiaoname";
        private const string tubiaopathsecond = "tubiaopathsecond";
        private const string tubiaonamesecond = "tubiaonamesecond";
        private const string backcolor = "backcolor";
        private const string enablebackcolor = "enablebackcolor";
        private const string backcolorpath = "backcolorpath";
        private const string backcolorindex = "backcolorindex";
        private const string xishu = "xishu";
        private const string select = "select";

        /// <summary>
        /// Shared by all instances. The parameterless constructor replaces it with a new document
        /// and the file constructor reloads it, so anything written through an earlier instance and
        /// not yet saved with creatxml is gone once another instance is constructed.
        /// </summary>
        private static XmlDocument tempxml = new XmlDocument();
        /// <summary>
        /// The clone elements are created once, at type initialization, by the document first
        /// assigned to tempxml. The constructors only reset their attributes, and after tempxml is
        /// reassigned these elements still belong to that first document.
        /// </summary>
        private static XmlElement lcdbuttonclone = tempxml.CreateElement("lcdbuttonclone");
        private static XmlElement lcdtimeclone = tempxml.CreateElement("lcdtimeclone");
        private static XmlElement lcdbackimageclone = tempxml.CreateElement("lcdbackimageclone");
        private static XmlElement lcdsizeclone = tempxml.CreateElement("lcdsizeclone");
        private static XmlElement lcdbordercolorclone = tempxml.CreateElement("lcdbordercolorclone");

        /// <summary>
        /// Starts a fresh layout: a new document with only an lcdsave root, so the write methods
        /// have a DocumentElement to append groups and single elements to.
        /// </summary>
        public LCDbutton()
        {


            tempxml = new XmlDocument();
            // A newly created XmlDocument has no root element, so this branch creates the lcdsave
            // root.
            if (tempxml.DocumentElement == null)
            {
                XmlElement lc = tempxml.CreateElement(lcdsave);
                tempxml.AppendChild(lc);
            }

            #region  LCDbuttonclone
            // The button template gets an empty string for every attribute, except the three color
            // index attributes. Those start at "-1", the same "no palette entry" value the read
            // methods fall back to.
            lcdbuttonclone.SetAttribute(name, "");
            lcdbuttonclone.SetAttribute(buttonindex, "");
            lcdbuttonclone.SetAttribute(percent, "");
            lcdbuttonclone.SetAttribute(location_text, "");
            lcdbuttonclone.SetAttribute(size_text, "");
            lcdbuttonclone.SetAttribute(text, "");
            lcdbuttonclone.SetAttribute(label2, "");
            lcdbuttonclone.SetAttribute(label2size, "");
            lcdbuttonclone.SetAttribute(textalign, "");
            lcdbuttonclone.SetAttribute(text_font, "");
            lcdbuttonclone.SetAttribute(text_color, "");
            lcdbuttonclone.SetAttribute(text_color_path, "");
            lcdbuttonclone.SetAttribute(text_color_index, "-1");
            lcdbuttonclone.SetAttribute(location_out, "");
            lcdbuttonclone.SetAttribute(size_out, "");
            lcdbuttonclone.SetAttribute(text_out, "");
            lcdbuttonclone.SetAttribute(text_out_color, "");
            lcdbuttonclone.SetAttribute(text_out_color_path, "");
            lcdbuttonclone.SetAttribute(text_out_color_index, "-1");
            lcdbuttonclone.SetAttribute(location_Enter, "");
            lcdbuttonclone.SetAttribute(size_Enter, "");
            lcdbuttonclone.SetAttribute(text_Enter, "");
            lcdbuttonclone.SetAttribute(text_Enter_color, "");
            lcdbuttonclone.SetAttribute(text_Enter_color_path, "");
            lcdbuttonclone.SetAttribute(text_Enter_color_index, "-1");
            lcdbuttonclone.SetAttribute(image_path_back, "");
            lcdbuttonclone.SetAttribute(size, "");
            lcdbuttonclone.SetAttribute(location, "");
            lcdbuttonclone.SetAttribute(com, "");
            lcdbuttonclone.SetAttribute(coma, "");
            lcdbuttonclone.SetAttribute(comb, "");
            lcdbuttonclone.SetAttribute(comcontinuea, "");
            lcdbuttonclone.SetAttribute(comcontinueb, "");
            lcdbuttonclone.SetAttribute(comnamea, "");
            lcdbuttonclone.SetAttribute(comnameb, "");
            lcdbuttonclone.SetAttribute(comaCyclestime, "");
            lcdbuttonclone.SetAttribute(combCyclestime, "");
            lcdbuttonclone.SetAttribute(comanointerferential, "");
            lcdbuttonclone.SetAttribute(combnointerferential, "");
            lcdbuttonclone.SetAttribute(comatimes, "");
            lcdbuttonclone.SetAttribute(combtimes, "");
            lcdbuttonclone.SetAttribute(xishu, "");
            lcdbuttonclone.SetAttribute(tubiaopath, "");
            lcdbuttonclone.SetAttribute(tubiaoname, "");
            lcdbuttonclone.SetAttribute(tubiaopathsecond, "");
            lcdbuttonclone.SetAttribute(tubiaonamesecond, "");
            lcdbuttonclone.SetAttribute(backcolor, "");
            lcdbuttonclone.SetAttribute(enablebackcolor, "");
            lcdbuttonclone.SetAttribute(backcolorpath, "");
            lcdbuttonclone.SetAttribute(backcolorindex, "");
            lcdbuttonclone.SetAttribute(select, "");
            #endregion


            #region  lcdbackimageclone
            // The background image template carries only a path attribute, matching what
            // writelcdbackimage stores.
            lcdbackimageclone.SetAttribute(path, "");
            #endregion

            #region   lcdsizeclone
            // The size template holds one "w,h" attribute, as writelcdsize stores it.
            lcdsizeclone.SetAttribute(size, "");
            #endregion
            #region  lcdbordercolorclone
            // The border color template has the color plus the palette path and index that
            // readlcdbordercolor looks for.
            lcdbordercolorclone.SetAttribute(color, "");
            lcdbordercolorclone.SetAttribute(bordercolorpath, "");
            lcdbordercolorclone.SetAttribute(bordercolorindex, "");
            #endregion

            #region  lcdtimeclone
            // The time template lists the attributes that writelcdtime writes and readlcdtime
            // reads back.
            lcdtimeclone.SetAttribute(name, "");
            lcdtimeclone.SetAttribute(location, "");
            lcdtimeclone.SetAttribute(size, "");
            lcdtimeclone.SetAttribute(folder_path, "");
            lcdtimeclone.SetAttribute(image_path, "");
            lcdtimeclone.SetAttribute(backcolor, "");
            lcdtimeclone.SetAttribute(backcolorpath, "");
            lcdtimeclone.SetAttribute(backcolorindex, "");
            #endregion

        }

        /// <summary>
        /// Writes the whole shared document to pathname, replacing any existing file. Any exception
        /// from Save (bad path, no access and so on) is swallowed and reported as false, so the
        /// caller must check the result to know the layout was stored.
        /// </summary>
        public bool creatxml(string pathname)
        {
            try
            {
                tempxml.Save(pathname);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Loads a saved layout from the file at loadxml into the shared document, replacing its
        /// previous content. Opening throws when the file does not exist, and Load throws on
        /// malformed XML. Neither is caught here, so construction fails and the exception reaches
        /// the caller.
        /// </summary>
        public LCDbutton(string loadxml)
        {


            // FileMode.Open requires an existing file.
            FileStream fs = new FileStream(loadxml, FileMode.Open);


            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            tempxml.XmlResolver = null;
            tempxml.Load(fs);
            fs.Close();




            // Makes sure an lcdsave root exists for the write methods, which append to
            // DocumentElement.
            if (tempxml.DocumentElement == null)
            {
                XmlElement lc = tempxml.CreateElement(lcdsave);
                tempxml.AppendChild(lc);
            }

            #region  LCDbuttonclone
            // The template reset here covers fewer button attributes than the one in the
            // parameterless constructor. The index attributes again start at "-1".
            lcdbuttonclone.SetAttribute(name, "");
            lcdbuttonclone.SetAttribute(percent, "");
            lcdbuttonclone.SetAttribute(buttonindex, "");
            lcdbuttonclone.SetAttribute(location_text, "");
            lcdbuttonclone.SetAttribute(size_text, "");
            lcdbuttonclone.SetAttribute(text, "");
            lcdbuttonclone.SetAttribute(label2, "");
            lcdbuttonclone.SetAttribute(label2size, "");
            lcdbuttonclone.SetAttribute(text_color, "");
            lcdbuttonclone.SetAttribute(text_color_path, "");
            lcdbuttonclone.SetAttribute(text_color_index, "-1");
            lcdbuttonclone.SetAttribute(textalign, "");
            lcdbuttonclone.SetAttribute(location_out, "");
            lcdbuttonclone.SetAttribute(size_out, "");
            lcdbuttonclone.SetAttribute(text_out, "");
            lcdbuttonclone.SetAttribute(text_out_color, "");
            lcdbuttonclone.SetAttribute(text_out_color_path, "");
            lcdbuttonclone.SetAttribute(text_out_color_index, "-1");
            lcdbuttonclone.SetAttribute(location_Enter, "");
            lcdbuttonclone.SetAttribute(size_Enter, "");
            lcdbuttonclone.SetAttribute(text_Enter, "");
            lcdbuttonclone.SetAttribute(text_Enter_color, "");
            lcdbuttonclone.SetAttribute(text_Enter_color_path, "");
            lcdbuttonclone.SetAttribute(text_Enter_color_index, "-1");
            lcdbuttonclone.SetAttribute(image_path_back, "");
            lcdbuttonclone.SetAttribute(size, "");
            lcdbuttonclone.SetAttribute(location, "");
            lcdbuttonclone.SetAttribute(com, "");
            lcdbuttonclone.SetAttribute(coma, "");
            lcdbuttonclone.SetAttribute(comb, "");
            lcdbuttonclone.SetAttribute(comcontinuea, "");
            lcdbuttonclone.SetAttribute(comcontinueb, "");
            lcdbuttonclone.SetAttribute(comnamea, "");
            lcdbuttonclone.SetAttribute(comnameb, "");
            #endregion


            #region  lcdbackimageclone
            // The remaining templates are reset the same way as in the parameterless constructor.
            lcdbackimageclone.SetAttribute(path, "");
            #endregion

            #region   lcdsizeclone
            lcdsizeclone.SetAttribute(size, "");
            #endregion
            #region  lcdbordercolorclone
            lcdbordercolorclone.SetAttribute(color, "");
            lcdbordercolorclone.SetAttribute(bordercolorpath, "");
            lcdbordercolorclone.SetAttribute(bordercolorindex, "");
            #endregion

            #region  lcdtimeclone
            lcdtimeclone.SetAttribute(name, "");
            lcdtimeclone.SetAttribute(location, "");
            lcdtimeclone.SetAttribute(size, "");
            lcdtimeclone.SetAttribute(folder_path, "");
            lcdtimeclone.SetAttribute(image_path, "");
            #endregion

        }
        /// <summary>
        /// Returns the number of child nodes of the first lcdbuttonGroup found anywhere in the
        /// document. When no group exists, the lookup yields null, the ChildNodes access throws and
        /// the catch returns 0. An existing but emptied group also gives 0.
        /// </summary>
        public int countlcdbutton()
        {
            try
            {

                // The "//" prefix searches the whole document and takes the first match in
                // document order.
                XmlNode lc = tempxml.SelectSingleNode("//" + lcdbuttonGroup);
                XmlNodeList lc1 = lc.ChildNodes;
                return lc1.Count;

            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Counts time entries the same way, under the first lcdtimeGroup. A missing group gives 0
        /// through the caught exception.
        /// </summary>
        public int countlcdtime()
        {
            try
            {

                XmlNode lc = tempxml.SelectSingleNode("//" + lcdtimeGroup);
                XmlNodeList lc1 = lc.ChildNodes;
                return lc1.Count;

            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds a struct_LCD_button for the element named name1. Every field first gets a
        /// default, then attributes overwrite the fields one by one in the order below. Any
        /// exception, from a missing attribute (Attributes[...] is null) or a failed parse, jumps
        /// to the catch, which returns the fields parsed so far plus defaults for the rest. For
        /// example, an entry lacking only select keeps everything up to xishu and returns select
        /// false with empty tubiaopathsecond and tubiaonamesecond.
        /// </summary>
        public struct_LCD_button readlcdbutton(string name1)
        {
            struct_LCD_button lcdbutton;
            lcdbutton.name = "";
            lcdbutton.select = false;
            lcdbutton.buttonindex = 0;
            lcdbutton.size = new Size(0, 0);
            lcdbutton.image_path_back = "";
            lcdbutton.text_Enter = "";
            lcdbutton.text_Enter_color = Color.Black;
            lcdbutton.text_Enter_color_path = "";
            lcdbutton.text_Enter_color_index = -1;
            lcdbutton.text_out = "";
            lcdbutton.text_out_color = Color.Black;
            lcdbutton.text_out_color_path = "";
            lcdbutton.text_out_color_index = -1;
            lcdbutton.location = new Point(0, 0);
            lcdbutton.location_Enter = new Point(0, 0);
            lcdbutton.location_out = new Point(0, 0);
            lcdbutton.location_text = new Point(0, 0);
            lcdbutton.percent = false;
            lcdbutton.size_Enter = new Size(0, 0);
            lcdbutton.size_out = new Size(0, 0);
            lcdbutton.size_text = new Size(0, 0);
            lcdbutton.text = "";
            lcdbutton.label2 = "";
            lcdbutton.label2size = 0;
            // text_font stays null when no entry is read or parsing stops before the font step.
            // Passing such a struct straight to writelcdbutton throws there, because that method
            // reads text_font.Bold outside its try block.
            lcdbutton.text_font = null;
            lcdbutton.text_color = Color.Black;
            lcdbutton.text_color_path = "";
            lcdbutton.text_color_index = -1;
            lcdbutton.coma = "";
            lcdbutton.comb = "";
            lcdbutton.comcontinuea = false;
            lcdbutton.comcontinueb = false;
            lcdbutton.comnamea = "";
            lcdbutton.comnameb = "";
            lcdbutton.comaCyclestime = 0;
            lcdbutton.combCyclestime = 0;
            lcdbutton.comanointerferential = false;
            lcdbutton.combnointerferential = false;
            lcdbutton.comatimes = 0;
            lcdbutton.combtimes = 0;
            lcdbutton.tubiaopath = "";
            lcdbutton.tubiaoname = "";
            // The default background is fully transparent black, with enablebackcolor true and no
            // palette reference (index -1).
            lcdbutton.backcolor = Color.FromArgb(0, 0, 0, 0);
            lcdbutton.enablebackcolor = true;
            lcdbutton.backcolorpath = "";
            lcdbutton.backcolorindex = -1;
            // xishu keeps 0.6 whenever its attribute cannot be reached or parsed.
            lcdbutton.xishu = 0.6f;
            lcdbutton.com = new byte[0];
            lcdbutton.textalign = LCD_button_textalign.inbottom;
            lcdbutton.tubiaopathsecond = "";
            lcdbutton.tubiaonamesecond = "";
            // With no button entries, or no group at all, the defaults come back without any
            // lookup of name1.
            if (countlcdbutton() == 0)
            {
                return lcdbutton;
            }
            else
            {
                try
                {
                    // name1 is used as a child XPath step under the group, so it must be a valid
                    // XML name, as writelcdbutton requires when creating the element. A missing
                    // element gives null here, and the first attribute access throws into the
                    // catch.
                    XmlNode lc = tempxml.SelectSingleNode("//" + lcdbuttonGroup).SelectSingleNode(name1);

                    lcdbutton.name = lc.Attributes[name].Value;
                    lcdbutton.buttonindex = byte.Parse(lc.Attributes[buttonindex].Value);
                    // Sizes and points are stored as "x,y", so "120,40" yields Size(120, 40). A
                    // value with fewer than two parts throws IndexOutOfRangeException and the read
                    // stops here.
                    string[] dr = lc.Attributes[size].Value.Split(',');
                    lcdbutton.size = new Size(int.Parse(dr[0]), int.Parse(lc.Attributes[size].Value.Split(',')[1]));
                    lcdbutton.image_path_back = lc.Attributes[image_path_back].Value;
                    lcdbutton.text_Enter = lc.Attributes[text_Enter].Value;
                    lcdbutton.text_out = lc.Attributes[text_out].Value;
                    // Each of the four points is rebuilt from its own "x,y" attribute. Negative
                    // coordinates parse normally.
                    lcdbutton.location = new Point((int.Parse(lc.Attributes[location].Value.Split(',')[0])), (int.Parse(lc.Attributes[location].Value.Split(',')[1])));
                    lcdbutton.location_Enter = new Point((int.Parse(lc.Attributes[location_Enter].Value.Split(',')[0])), (int.Parse(lc.Attributes[location_Enter].Value.Split(',')[1])));
                    lcdbutton.location_out = new Point((int.Parse(lc.Attributes[location_out].Value.Split(',')[0])), (int.Parse(lc.Attributes[location_out].Value.Split(',')[1])));
                    lcdbutton.location_text = new Point((int.Parse(lc.Attributes[location_text].Value.Split(',')[0])), (int.Parse(lc.Attributes[location_text].Value.Split(',')[1])));
                    // Booleans are stored as bool.ToString text ("True"/"False"). bool.Parse
                    // throws on anything else, including an empty string, which ends the read.
                    lcdbutton.percent = bool.Parse(lc.Attributes[percent].Value);
                    lcdbutton.size_Enter = new Size(int.Parse(lc.Attributes[size_Enter].Value.Split(',')[0]), int.Parse(lc.Attributes[size_Enter].Value.Split(',')[1]));
                    lcdbutton.size_out = new Size(int.Parse(lc.Attributes[size_out].Value.Split(',')[0]), int.Parse(lc.Attributes[size_out].Value.Split(',')[1]));
                    lcdbutton.size_text = new Size(int.Parse(lc.Attributes[size_text].Value.Split(',')[0]), int.Parse(lc.Attributes[size_text].Value.Split(',')[1]));
                    lcdbutton.text = lc.Attributes[text].Value;
                    lcdbutton.label2 = lc.Attributes[label2].Value;
                    // label2size is the only numeric field with a soft fallback. A blank value or
                    // one outside the byte range, such as "300", gives 0 instead of aborting the
                    // read.
                    byte bnub;
                    if (byte.TryParse(lc.Attributes[label2size].Value.Trim(), out bnub))
                    {
                        lcdbutton.label2size = bnub;
                    }
                    else
                    {
                        lcdbutton.label2size = 0;
                    }
                    // The alignment is stored as the enum's integer value and cast back without a
                    // range check. Any integer is accepted, even one that names no member.
                    lcdbutton.textalign = (LCD_button_textalign)(int.Parse(lc.Attributes[textalign].Value));
                    // com holds comma-separated byte values, so "1,2,255" becomes {1, 2, 255}. A
                    // blank attribute leaves the default zero-length array, and any item outside
                    // 0..255 throws and stops the read.
                    if (lc.Attributes[com].Value != null && lc.Attributes[com].Value != "" && lc.Attributes[com].Value.Trim() != "")
                    {

                        string[] comstr = lc.Attributes[com].Value.Split(',');
                        lcdbutton.com = new byte[comstr.Count()];
                        for (int idr = 0; idr < comstr.Count(); idr++)
                        {
                            lcdbutton.com[idr] = byte.Parse(comstr[idr]);
                        }


                    }




                    // Text colors are stored as "R,G,B" without alpha. The rebuilt color is always
                    // opaque (alpha 255), whatever alpha it had when written.
                    string[] text_color1 = lc.Attributes[text_color].Value.Split(',');
                    int text_color1_r = int.Parse(lc.Attributes[text_color].Value.Split(',')[0]);
                    int text_color1_g = int.Parse(lc.Attributes[text_color].Value.Split(',')[1]);
                    int text_color1_b = int.Parse(lc.Attributes[text_color].Value.Split(',')[2]);
                    lcdbutton.text_color = Color.FromArgb(text_color1_r, text_color1_g, text_color1_b);
                    // A palette reference is kept only when the path is not blank. Its index must
                    // then parse to a value from 1 to 15, otherwise it becomes -1. For example,
                    // "5" stays 5, while "0", "16" or "x" all give -1.
                    if (string.IsNullOrWhiteSpace(lc.Attributes[text_color_path].Value))
                    {
                        lcdbutton.text_color_path = "";
                        lcdbutton.text_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_color_path = lc.Attributes[text_color_path].Value;
                        if (int.TryParse(lc.Attributes[text_color_index].Value, out lcdbutton.text_color_index))
                        {
                            if (lcdbutton.text_color_index >= 16 || lcdbutton.text_color_index <= 0)
                            {
                                lcdbutton.text_color_index = -1;
                            }
                        }
                        else
                        {
                            lcdbutton.text_color_index = -1;
                        }


                    }


                    // text_Enter_color follows the same three-part RGB format and the same path
                    // and 1 to 15 index rule.
                    text_color1 = lc.Attributes[text_Enter_color].Value.Split(',');
                    text_color1_r = int.Parse(lc.Attributes[text_Enter_color].Value.Split(',')[0]);
                    text_color1_g = int.Parse(lc.Attributes[text_Enter_color].Value.Split(',')[1]);
                    text_color1_b = int.Parse(lc.Attributes[text_Enter_color].Value.Split(',')[2]);
                    lcdbutton.text_Enter_color = Color.FromArgb(text_color1_r, text_color1_g, text_color1_b);
                    if (string.IsNullOrWhiteSpace(lc.Attributes[text_Enter_color_path].Value))
                    {
                        lcdbutton.text_Enter_color_path = "";
                        lcdbutton.text_Enter_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_Enter_color_path = lc.Attributes[text_Enter_color_path].Value;
                        if (int.TryParse(lc.Attributes[text_Enter_color_index].Value, out lcdbutton.text_Enter_color_index))
                        {
                            if (lcdbutton.text_Enter_color_index >= 16 || lcdbutton.text_Enter_color_index <= 0)
                            {
                                lcdbutton.text_Enter_color_index = -1;
                            }
                        }
                        else
                        {
                            lcdbutton.text_Enter_color_index = -1;
                        }


                    }
                    // text_out_color follows the same RGB format and palette index rule.
                    text_color1 = lc.Attributes[text_out_color].Value.Split(',');
                    text_color1_r = int.Parse(lc.Attributes[text_out_color].Value.Split(',')[0]);
                    text_color1_g = int.Parse(lc.Attributes[text_out_color].Value.Split(',')[1]);
                    text_color1_b = int.Parse(lc.Attributes[text_out_color].Value.Split(',')[2]);
                    lcdbutton.text_out_color = Color.FromArgb(text_color1_r, text_color1_g, text_color1_b);
                    if (string.IsNullOrWhiteSpace(lc.Attributes[text_out_color_path].Value))
                    {
                        lcdbutton.text_out_color_path = "";
                        lcdbutton.text_out_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_out_color_path = lc.Attributes[text_out_color_path].Value;
                        if (int.TryParse(lc.Attributes[text_out_color_index].Value, out lcdbutton.text_out_color_index))
                        {
                            if (lcdbutton.text_out_color_index >= 16 || lcdbutton.text_out_color_index <= 0)
                            {
                                lcdbutton.text_out_color_index = -1;
                            }
                        }
                        else
                        {
                            lcdbutton.text_out_color_index = -1;
                        }


                    }
                    // text_font has the form "family,size,style...", as writelcdbutton writes it.
                    // "Arial,12,Bold,Italic" gives family Arial, size 12 and Bold|Italic.
                    string[] dr1 = lc.Attributes[text_font].Value.Split(',');
                    string name2 = dr1[0];
                    float f = float.Parse(lc.Attributes[text_font].Value.Split(',')[1]);
                    // The style array takes everything from the third part on. Exactly two parts
                    // give an empty array and a Regular font, and fewer than two parts already
                    // failed at the size parse.
                    string[] dr2 = new string[lc.Attributes[text_font].Value.Split(',').Count() - 2];
                    Array.Copy(dr1, 2, dr2, 0, dr2.Length);
                    FontStyle fontstyle = FontStyle.Regular;
                    // Each style token is OR-ed into the style. "Regular" or an unrecognised token
                    // adds nothing, so a value ending in ",Regular" leaves FontStyle.Regular.
                    for (int idr2 = 0; idr2 < (dr2.Count()); idr2++)
                    {
                        if (dr2[idr2] == "Bold") { fontstyle |= FontStyle.Bold; }
                        if (dr2[idr2] == "Italic") { fontstyle |= FontStyle.Italic; }
                        if (dr2[idr2] == "Strikeout") { fontstyle |= FontStyle.Strikeout; }
                        if (dr2[idr2] == "Underline") { fontstyle |= FontStyle.Underline; }

                    }

                    // The font is built in pixel units, so the stored size is read as pixels.
                    // writelcdbutton stores Font.Size, which is expressed in the font's own unit,
                    // so fonts built here round-trip with the same size.
                    lcdbutton.text_font = new Font(name2, f, fontstyle, GraphicsUnit.Pixel);
                    lcdbutton.coma = lc.Attributes[coma].Value;
                    lcdbutton.comb = lc.Attributes[comb].Value;
                    lcdbutton.comcontinuea = bool.Parse(lc.Attributes[comcontinuea].Value);
                    lcdbutton.comcontinueb = bool.Parse(lc.Attributes[comcontinueb].Value);
                    lcdbutton.comnamea = lc.Attributes[comnamea].Value;
                    lcdbutton.comnameb = lc.Attributes[comnameb].Value;
                    // Cycle times and counts are plain integers. An empty value throws and leaves
                    // these and all later fields at their defaults.
                    lcdbutton.comaCyclestime = int.Parse(lc.Attributes[comaCyclestime].Value);
                    lcdbutton.combCyclestime = int.Parse(lc.Attributes[combCyclestime].Value);
                    lcdbutton.comanointerferential = bool.Parse(lc.Attributes[comanointerferential].Value);
                    lcdbutton.combnointerferential = bool.Parse(lc.Attributes[combnointerferential].Value);
                    lcdbutton.comatimes = int.Parse(lc.Attributes[comatimes].Value);
                    lcdbutton.combtimes = int.Parse(lc.Attributes[combtimes].Value);
                    lcdbutton.tubiaopath = lc.Attributes[tubiaopath].Value;
                    lcdbutton.tubiaoname = lc.Attributes[tubiaoname].Value;
                    // backcolor is stored as "A,R,G,B" with alpha first, unlike the three-part
                    // text colors, so transparency survives a round trip.
                    lcdbutton.enablebackcolor = bool.Parse(lc.Attributes[enablebackcolor].Value.ToString());
                    int backcolor_a = int.Parse(lc.Attributes[backcolor].Value.Split(',')[0]);
                    int backcolor_r = int.Parse(lc.Attributes[backcolor].Value.Split(',')[1]);
                    int backcolor_g = int.Parse(lc.Attributes[backcolor].Value.Split(',')[2]);
                    int backcolor_b = int.Parse(lc.Attributes[backcolor].Value.Split(',')[3]);
                    lcdbutton.backcolor = Color.FromArgb(backcolor_a, backcolor_r, backcolor_g, backcolor_b);
                    // Unlike the text colors, backcolorpath is taken as is, even when blank. Only
                    // the index is range-checked, and anything outside 1 to 15 becomes -1.
                    lcdbutton.backcolorpath = lc.Attributes[backcolorpath].Value;
                    if (int.TryParse(lc.Attributes[backcolorindex].Value, out lcdbutton.backcolorindex))
                    {
                        if (lcdbutton.backcolorindex <= 0 || lcdbutton.backcolorindex >= 16)
                        {
                            lcdbutton.backcolorindex = -1;
                        }
                    }
                    else
                    {
                        lcdbutton.backcolorindex = -1;
                    }

                    // xishu is parsed as a float.
                    lcdbutton.xishu = float.Parse(lc.Attributes[xishu].Value);
                    // select, tubiaopathsecond and tubiaonamesecond come last, so any earlier
                    // failure leaves them at false and empty strings.
                    lcdbutton.select = bool.Parse(lc.Attributes[select].Value);
                    lcdbutton.tubiaopathsecond = lc.Attributes[tubiaopathsecond].Value;
                    lcdbutton.tubiaonamesecond = lc.Attributes[tubiaonamesecond].Value;
                    return lcdbutton;
                }
                catch
                {
                    return lcdbutton;
                }
            }



        }
        /// <summary>
        /// Reads a struct_LCD_time by element name. The lookup "//" + name1 takes the first element
        /// with that name anywhere in the document, not only inside lcdtimeGroup, so a same-named
        /// button element that comes earlier would be the one read. On failure the partly filled
        /// struct is returned, as in readlcdbutton.
        /// </summary>
        public struct_LCD_time readlcdtime(string name1)
        {
            struct_LCD_time lcdtime;
            lcdtime.name = "";
            lcdtime.size = new Size(0, 0);
            lcdtime.image_path = "";
            lcdtime.folder_path = "";
            lcdtime.location = new Point(0, 0);
            lcdtime.backcolor = Color.FromArgb(0, 0, 0, 0);
            lcdtime.backcolorpath = "";
            lcdtime.backcolorindex = -1;
            // countlcdtime returning 0 short-circuits with all defaults, including the transparent
            // black backcolor and index -1.
            if (countlcdtime() == 0)
            {
                return lcdtime;
            }
            else
            {
                try
                {
                    XmlNode lc = tempxml.SelectSingleNode("//" + name1);

                    lcdtime.name = lc.Attributes[name].Value;
                    // size and location use the same "x,y" text as the button fields.
                    lcdtime.size = new Size((int.Parse(lc.Attributes[size].Value.Split(',')[0])), (int.Parse(lc.Attributes[size].Value.Split(',')[1])));
                    lcdtime.image_path = lc.Attributes[image_path].Value;
                    lcdtime.folder_path = lc.Attributes[folder_path].Value;
                    lcdtime.location = new Point((int.Parse(lc.Attributes[location].Value.Split(',')[0])), (int.Parse(lc.Attributes[location].Value.Split(',')[1])));
                    // backcolor is four parts with alpha first, matching what writelcdtime stores.
                    int backcolor_a = int.Parse(lc.Attributes[backcolor].Value.Split(',')[0]);
                    int backcolor_r = int.Parse(lc.Attributes[backcolor].Value.Split(',')[1]);
                    int backcolor_g = int.Parse(lc.Attributes[backcolor].Value.Split(',')[2]);
                    int backcolor_b = int.Parse(lc.Attributes[backcolor].Value.Split(',')[3]);
                    lcdtime.backcolor = Color.FromArgb(backcolor_a, backcolor_r, backcolor_g, backcolor_b);
                    // A blank path clears the palette reference. A non-blank path keeps the index
                    // only when it is from 1 to 15.
                    if (string.IsNullOrWhiteSpace(lc.Attributes[backcolorpath].Value))
                    {
                        lcdtime.backcolorpath = "";
                        lcdtime.backcolorindex = -1;
                    }
                    else
                    {
                        lcdtime.backcolorpath = lc.Attributes[backcolorpath].Value;
                        if (int.TryParse(lc.Attributes[backcolorindex].Value, out lcdtime.backcolorindex))
                        {
                            if (lcdtime.backcolorindex <= 0 || lcdtime.backcolorindex >= 16)
                            {
                                lcdtime.backcolorindex = -1;
                            }
                        }
                        else
                        {
                            lcdtime.backcolorindex = -1;
                        }
                    }
                    return lcdtime;
                }
                catch
                {
                    return lcdtime;
                }
            }
        }
        /// <summary>
        /// Returns the path attribute of the first lcdbackimage element, or an empty string when
        /// the element or the attribute is missing.
        /// </summary>
        public string readlcdbackimage()
        {
            string str = "";

            try
            {
                XmlNode lc = tempxml.SelectSingleNode("//" + lcdbackimage);
                str = lc.Attributes[path].Value;
                return str;
            }
            catch
            {
                return str;
            }
        }
        /// <summary>
        /// Parses "w,h" from lcdsize. Missing or malformed data yields Size(0, 0), so a caller
        /// cannot tell a stored zero size from no stored size.
        /// </summary>
        public Size readlcdsize()
        {
            Size sizeString = new Size(0, 0);

            try
            {
                XmlNode lc = tempxml.SelectSingleNode("//" + lcdsize);

                sizeString = new Size((int.Parse(lc.Attributes[size].Value.Split(',')[0])),
                                      (int.Parse(lc.Attributes[size].Value.Split(',')[1])));
                return sizeString;
            }
            catch
            {
                return sizeString;
            }
        }
        /// <summary>
        /// Parses "A,R,G,B" from lcdbackcolor. Any failure returns fully transparent black,
        /// Color.FromArgb(0, 0, 0, 0).
        /// </summary>
        public Color readlcdbackcolor()
        {
            Color lcdcolor = Color.FromArgb(0, 0, 0, 0);
            try
            {
                XmlNode lc1 = tempxml.SelectSingleNode("//" + lcdbackcolor);
                int a = int.Parse(lc1.Attributes[color].Value.Split(',')[0]);
                int r = int.Parse(lc1.Attributes[color].Value.Split(',')[1]);
                int g = int.Parse(lc1.Attributes[color].Value.Split(',')[2]);
                int b = int.Parse(lc1.Attributes[color].Value.Split(',')[3]);
                lcdcolor = Color.FromArgb(a, r, g, b);
                return lcdcolor;
            }
            catch
            {
                return lcdcolor;
            }
        }
        /// <summary>
        /// Reads the border color together with its palette reference. When the element carries
        /// only the color attribute, as writelcdbordercolor writes it, the bordercolorpath lookup
        /// throws. The catch then returns the color already parsed, with name "" and index -1.
        /// </summary>
        public BEIJIANSEXUANZE.Colorandstruct readlcdbordercolor()
        {
            Color lcdcolor = Color.FromArgb(0, 0, 0, 0);
            BEIJIANSEXUANZE.Colorandstruct lccs;
            lccs.color = lcdcolor;
            lccs.name = "";
            lccs.index = -1;
            try
            {
                XmlNode lc1 = tempxml.SelectSingleNode("//" + lcdbordercolor);
                int a = int.Parse(lc1.Attributes[color].Value.Split(',')[0]);
                int r = int.Parse(lc1.Attributes[color].Value.Split(',')[1]);
                int g = int.Parse(lc1.Attributes[color].Value.Split(',')[2]);
                int b = int.Parse(lc1.Attributes[color].Value.Split(',')[3]);
                lcdcolor = Color.FromArgb(a, r, g, b);
                lccs.color = lcdcolor;
                // A blank path means no palette reference. Otherwise the path becomes the name and
                // the index must fall between 1 and 15.
                if (string.IsNullOrWhiteSpace(lc1.Attributes[bordercolorpath].Value))
                {
                    lccs.name = "";
                    lccs.index = -1;
                }
                else
                {
                    lccs.name = lc1.Attributes[bordercolorpath].Value;
                    if (int.TryParse(lc1.Attributes[bordercolorindex].Value, out lccs.index))
                    {
                        if (lccs.index >= 16 || lccs.index <= 0)
                        {
                            lccs.index = -1;
                        }
                    }
                    else
                    {
                        lccs.index = -1;
                    }


                }
                return lccs;
            }
            catch
            {
                return lccs;
            }
        }
        /// <summary>
        /// Serializes a button into a new element named after lcdbutton.name. The name must be a
        /// valid XML element name, since CreateElement throws for an empty name or one starting
        /// with a digit. text_font must not be null. Neither case is caught, so the exception
        /// reaches the caller and the document is left unchanged.
        /// </summary>
        public void writelcdbutton(struct_LCD_button lcdbutton)
        {
            XmlElement lc11 = tempxml.CreateElement(lcdbutton.name);
            lc11.SetAttribute(name, lcdbutton.name);
            lc11.SetAttribute(select, lcdbutton.select.ToString());
            // buttonindex is written as a number and must parse as a byte when read back.
            lc11.SetAttribute(buttonindex, lcdbutton.buttonindex.ToString());
            // Sizes and points are written as "x,y", the format readlcdbutton splits on a comma.
            lc11.SetAttribute(size, lcdbutton.size.Width.ToString() + "," + lcdbutton.size.Height.ToString());
            lc11.SetAttribute(image_path_back, lcdbutton.image_path_back);
            lc11.SetAttribute(text_Enter, lcdbutton.text_Enter);
            lc11.SetAttribute(text_out, lcdbutton.text_out);
            lc11.SetAttribute(location, lcdbutton.location.X.ToString() + "," + lcdbutton.location.Y.ToString());
            lc11.SetAttribute(location_Enter, lcdbutton.location_Enter.X.ToString() + "," + lcdbutton.location_Enter.Y.ToString());
            lc11.SetAttribute(location_out, lcdbutton.location_out.X.ToString() + "," + lcdbutton.location_out.Y.ToString());
            lc11.SetAttribute(location_text, lcdbutton.location_text.X.ToString() + "," + lcdbutton.location_text.Y.ToString());
            lc11.SetAttribute(percent, lcdbutton.percent.ToString());
            lc11.SetAttribute(size_Enter, lcdbutton.size_Enter.Width.ToString() + "," + lcdbutton.size_Enter.Height.ToString());
            lc11.SetAttribute(size_out, lcdbutton.size_out.Width.ToString() + "," + lcdbutton.size_out.Height.ToString());
            lc11.SetAttribute(size_text, lcdbutton.size_text.Width.ToString() + "," + lcdbutton.size_text.Height.ToString());
            lc11.SetAttribute(text, lcdbutton.text);
            lc11.SetAttribute(label2, lcdbutton.label2);
            lc11.SetAttribute(label2size, lcdbutton.label2size.ToString());
            // The alignment is written as its integer value, and readlcdbutton casts it back.
            lc11.SetAttribute(textalign, ((int)lcdbutton.textalign).ToString());
            lc11.SetAttribute(comaCyclestime, lcdbutton.comaCyclestime.ToString());
            lc11.SetAttribute(combCyclestime, lcdbutton.combCyclestime.ToString());
            lc11.SetAttribute(comanointerferential, lcdbutton.comanointerferential.ToString());
            lc11.SetAttribute(combnointerferential, lcdbutton.combnointerferential.ToString());
            lc11.SetAttribute(comatimes, lcdbutton.comatimes.ToString());
            lc11.SetAttribute(combtimes, lcdbutton.combtimes.ToString());
            lc11.SetAttribute(xishu, lcdbutton.xishu.ToString());
            lc11.SetAttribute(tubiaopath, lcdbutton.tubiaopath);
            lc11.SetAttribute(tubiaoname, lcdbutton.tubiaoname);
            lc11.SetAttribute(enablebackcolor, lcdbutton.enablebackcolor.ToString());
            // The background color is written alpha first, "A,R,G,B", matching the four-part parse
            // in readlcdbutton.
            lc11.SetAttribute(backcolor, lcdbutton.backcolor.A.ToString() + "," + lcdbutton.backcolor.R.ToString() + "," + lcdbutton.backcolor.G.ToString() + "," + lcdbutton.backcolor.B.ToString());
            lc11.SetAttribute(backcolorpath, lcdbutton.backcolorpath);
            lc11.SetAttribute(backcolorindex, lcdbutton.backcolorindex.ToString());

            // Style flags are collected as ",Bold,Italic" and so on. With none set, ",Regular" is
            // used so the string always has a third part. The family name and size are prefixed
            // afterwards, giving for example "Arial,12,Bold,Italic" or "Arial,12,Regular".
            string fondst = "";
            if (lcdbutton.text_font.Bold)
            {
                fondst += ",Bold";
            }
            if (lcdbutton.text_font.Italic)
            {
                fondst += ",Italic";
            }
            if (lcdbutton.text_font.Strikeout)
            {
                fondst += ",Strikeout";
            }
            if (lcdbutton.text_font.Underline)
            {
                fondst += ",Underline";
            }
            if (fondst == "")
            {
                fondst += ",Regular";
            }
            fondst = lcdbutton.text_font.FontFamily.Name + "," + lcdbutton.text_font.Size.ToString() + fondst;
            lc11.SetAttribute(text_font, fondst);

            // Only R, G and B are written, so a text color's alpha is not kept across a save and
            // reload.
            lc11.SetAttribute(text_color, lcdbutton.text_color.R.ToString() + "," + lcdbutton.text_color.G.ToString() + "," + lcdbutton.text_color.B.ToString());
            lc11.SetAttribute(text_color_path, lcdbutton.text_color_path);
            lc11.SetAttribute(text_color_index, lcdbutton.text_color_index.ToString());

            lc11.SetAttribute(text_Enter_color, lcdbutton.text_Enter_color.R.ToString() + "," + lcdbutton.text_Enter_color.G.ToString() + "," + lcdbutton.text_Enter_color.B.ToString());
            lc11.SetAttribute(text_Enter_color_path, lcdbutton.text_Enter_color_path);
            lc11.SetAttribute(text_Enter_color_index, lcdbutton.text_Enter_color_index.ToString());

            lc11.SetAttribute(text_out_color, lcdbutton.text_out_color.R.ToString() + "," + lcdbutton.text_out_color.G.ToString() + "," + lcdbutton.text_out_color.B.ToString());
            lc11.SetAttribute(text_out_color_path, lcdbutton.text_out_color_path);
            lc11.SetAttribute(text_out_color_index, lcdbutton.text_out_color_index.ToString());

            // The com bytes are joined with commas and no trailing comma, so {1, 2, 255} becomes
            // "1,2,255". Null or empty gives "", which readlcdbutton turns back into an empty
            // array.
            string comsave = "";
            if (lcdbutton.com != null && lcdbutton.com.Count() > 0)
            {
                for (int i = 0; i < lcdbutton.com.Count() - 1; i++)
                {
                    comsave = comsave + lcdbutton.com[i].ToString() + ",";
                }
                comsave += lcdbutton.com[lcdbutton.com.Count() - 1].ToString();
            }


            lc11.SetAttribute(com, comsave);
            lc11.SetAttribute(coma, lcdbutton.coma);
            lc11.SetAttribute(comb, lcdbutton.comb);
            lc11.SetAttribute(comcontinuea, lcdbutton.comcontinuea.ToString());
            lc11.SetAttribute(comcontinueb, lcdbutton.comcontinueb.ToString());
            lc11.SetAttribute(comnamea, lcdbutton.comnamea);
            lc11.SetAttribute(comnameb, lcdbutton.comnameb);
            lc11.SetAttribute(tubiaopathsecond, lcdbutton.tubiaopathsecond);
            lc11.SetAttribute(tubiaonamesecond, lcdbutton.tubiaonamesecond);
            // A child whose name attribute equals the new element's is removed before appending.
            // Writing a button again therefore replaces its entry and moves it to the end of the
            // group.
            try
            {
                XmlNode dr = tempxml.SelectSingleNode("//" + lcdbuttonGroup);
                if (dr != null)
                {
                    for (int i = 0; i < dr.ChildNodes.Count; i++)
                    {
                        XmlNode dr1 = dr.ChildNodes[i];
                        if (dr1.Attributes[name].Value == lc11.Attributes[name].Value)
                        {
                            dr.RemoveChild(dr1);
                        }
                    }

                    dr.AppendChild(lc11);
                }
                else
                {
                    // The first button written into a document without a group creates
                    // lcdbuttonGroup under the root.
                    dr = tempxml.CreateElement(lcdbuttonGroup);
                    dr.AppendChild(lc11);
                    tempxml.DocumentElement.AppendChild(dr);
                }
            }
            catch
            {
                XmlElement lcel = tempxml.CreateElement(lcdbuttonGroup);
                tempxml.DocumentElement.AppendChild(tempxml.ImportNode(lcel, true));
                lcel.AppendChild(lc11);
            }
        }
        /// <summary>
        /// Serializes a time entry the same way as writelcdbutton. The element is named after
        /// lcdtime.name, a same-named child is replaced, and lcdtimeGroup is created under the root
        /// when missing.
        /// </summary>
        public void writelcdtime(struct_LCD_time lcdtime)
        {
            XmlElement lc11 = tempxml.CreateElement(lcdtime.name);
            lc11.SetAttribute(name, lcdtime.name);
            lc11.SetAttribute(size, lcdtime.size.Width.ToString() + "," + lcdtime.size.Height.ToString());
            lc11.SetAttribute(image_path, lcdtime.image_path);
            lc11.SetAttribute(folder_path, lcdtime.folder_path);
            // The background color is written alpha first, matching readlcdtime's four-part parse.
            lc11.SetAttribute(backcolor, lcdtime.backcolor.A.ToString() + "," + lcdtime.backcolor.R.ToString() + "," + lcdtime.backcolor.G.ToString() + "," + lcdtime.backcolor.B.ToString());
            lc11.SetAttribute(backcolorpath, lcdtime.backcolorpath);
            lc11.SetAttribute(backcolorindex, lcdtime.backcolorindex.ToString());
            lc11.SetAttribute(location, lcdtime.location.X.ToString() + "," + lcdtime.location.Y.ToString());
            try
            {
                XmlNode dr = tempxml.SelectSingleNode("//" + lcdtimeGroup);
                if (dr != null)
                {
                    for (int i = 0; i < dr.ChildNodes.Count; i++)
                    {
                        XmlNode dr1 = dr.ChildNodes[i];
                        if (dr1.Attributes[name].Value == lc11.Attributes[name].Value)
                        {
                            dr.RemoveChild(dr1);
                        }
                    }

                    dr.AppendChild(lc11);
                }
                else
                {
                    dr = tempxml.CreateElement(lcdtimeGroup);
                    dr.AppendChild(lc11);
                    tempxml.DocumentElement.AppendChild(dr);
                }
            }
            catch
            {

                // When the lookup or replacement throws, a new lcdtimeGroup holding the element is
                // appended to the root.
                XmlElement lcel = tempxml.CreateElement(lcdtimeGroup);
                tempxml.DocumentElement.AppendChild(lcel);
                lcel.AppendChild(lc11);

            }

        }
        /// <summary>
        /// Any existing lcdsize is removed first, so the first-match lookup in readlcdsize finds
        /// the new "w,h" value. Exceptions are rethrown to the caller.
        /// </summary>
        public void writelcdsize(Size s)
        {
            try
            {
                XmlNode lc1 = tempxml.SelectSingleNode("//" + lcdsize);
                if (lc1 != null) lc1.ParentNode.RemoveChild(lc1);
                XmlElement lc = tempxml.CreateElement(lcdsize);
                lc.SetAttribute(size, s.Width.ToString() + "," + s.Height.ToString());

                if (tempxml.DocumentElement == null)
                {
                    XmlElement lc0 = tempxml.CreateElement(lcdsave);
                    tempxml.AppendChild(lc0);
                }
                else
                    tempxml.DocumentElement.AppendChild(lc);


            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Replaces the lcdbackimage element with one holding the path p. The earlier element is
        /// removed first, so readlcdbackimage's first-match lookup sees the new path.
        /// </summary>
        public void writelcdbackimage(string p)
        {
            try
            {
                XmlNode lc1 = tempxml.SelectSingleNode("//" + lcdbackimage);
                if (lc1 != null) lc1.ParentNode.RemoveChild(lc1);
                XmlElement lc = tempxml.CreateElement(lcdbackimage);
                lc.SetAttribute(path, p);
                if (tempxml.DocumentElement == null)
                {
                    XmlElement lc0 = tempxml.CreateElement(lcdsave);
                    tempxml.AppendChild(lc0);
                }
                else
                    tempxml.DocumentElement.AppendChild(lc);


            }
            catch (Exception e)
            {

                throw e;
            }
        }
        /// <summary>
        /// Replaces lcdbackcolor with the color stored as "A,R,G,B". Without a try block, any
        /// exception goes straight to the caller.
        /// </summary>
        public void writelcdbackcolor(Color c)
        {
            XmlNode lc1 = tempxml.SelectSingleNode("//" + lcdbackcolor);
            if (lc1 != null) lc1.ParentNode.RemoveChild(lc1);

            XmlElement lc = tempxml.CreateElement(lcdbackcolor);
            lc.SetAttribute(color, c.A.ToString() + "," + c.R.ToString() + "," + c.G.ToString() + "," + c.B.ToString());
            if (tempxml.DocumentElement == null)
            {
                XmlElement lc0 = tempxml.CreateElement(lcdsave);
                tempxml.AppendChild(lc0);
            }
            else
            {
                tempxml.DocumentElement.AppendChild(lc);
            }
        }
        /// <summary>
        /// Stores only the color attribute, not bordercolorpath or bordercolorindex. For an element
        /// written here, readlcdbordercolor returns the color with name "" and index -1.
        /// </summary>
        public void writelcdbordercolor(Color c)
        {
            XmlNode lc1 = tempxml.SelectSingleNode("//" + lcdbordercolor);
            if (lc1 != null) lc1.ParentNode.RemoveChild(lc1);

            XmlElement lc = tempxml.CreateElement(lcdbordercolor);
            lc.SetAttribute(color, c.A.ToString() + "," + c.R.ToString() + "," + c.G.ToString() + "," + c.B.ToString());
            if (tempxml.DocumentElement == null)
            {
                XmlElement lc0 = tempxml.CreateElement(lcdsave);
                tempxml.AppendChild(lc0);
            }
            else
            {
                tempxml.DocumentElement.AppendChild(lc);
            }
        }

        /// <summary>
        /// Removes the button child whose name attribute equals name1; a name with no match changes
        /// nothing. When no lcdbuttonGroup exists, dr is null, the loop throws
        /// NullReferenceException, and the catch passes it on to the caller.
        /// </summary>
        public void deletelcdbutton(string name1)
        {
            try
            {
                XmlNode dr = tempxml.SelectSingleNode("//" + lcdbuttonGroup);

                for (int i = 0; i < dr.ChildNodes.Count; i++)
                {
                    XmlNode dr1 = dr.ChildNodes[i];
                    if (dr1.Attributes[name].Value == name1)
                    {
                        dr.RemoveChild(dr1);
                    }
                }

            }
            catch (Exception e)
            {
                throw e;

            }
        }
        /// <summary>
        /// RemoveAll clears the group's children and attributes but keeps the empty group element.
        /// countlcdbutton then returns 0, and the next writelcdbutton appends into this same group.
        /// A missing group is left alone.
        /// </summary>
        public void deletealllcdbutton()
        {
            try
            {
                XmlNode dr = tempxml.SelectSingleNode("//" + lcdbuttonGroup);

                if (dr != null) dr.RemoveAll();

            }
            catch (Exception e)
            {
                throw e;

            }
        }
        /// <summary>
        /// Clears lcdtimeGroup in the same way, keeping the empty element so that countlcdtime
        /// reports 0 and writelcdtime reuses it.
        /// </summary>
        public void deletealllcdtime()
        {
            try
            {
                XmlNode dr = tempxml.SelectSingleNode("//" + lcdtimeGroup);
                if (dr != null) dr.RemoveAll();

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
