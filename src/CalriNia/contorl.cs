/*
 * Stores the editor's picture entries, LCD entries, screen settings and commands as sections of
 * one XML configuration file through System.Configuration. Each nested ConfigurationSection
 * subclass defines the attributes kept for one kind of entry. The static write, read, delete,
 * deleteall and count methods reopen the file on every call, so no Configuration object is kept
 * between calls. A write copies a Form1 struct into a new section object, then either merges it
 * into the stored section with xieru or adds it as a new section, and saves. Numbered entries use
 * names of the form prefix plus number, and every removal from the file goes through yichu, which
 * edits the XML directly.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalriNia

{
    /// <summary>
    /// Has only static members and nested section types. Every public method builds the file
    /// location from Form1.datapath and configurename, so changing configurename sends every read
    /// and write to another file.
    /// </summary>
    public class contorl
    {


        /// <summary>
        /// Holds one string per command. Each command is a section named after the command inside
        /// commandGroup. writecommand, readcommand and deletecommand find it by that name, and
        /// indextonamecommand lists the names by position.
        /// </summary>
        public sealed class classcommand : ConfigurationSection
        {

            /// <summary>
            /// Each property gets and sets its value through the base indexer, using the same
            /// attribute name given in its ConfigurationProperty. The two strings must match, or
            /// the property reads and writes an attribute other than the one it declares.
            /// </summary>
            [ConfigurationProperty("commvalue")]
            public string commvalue
            {
                get
                {
                    return ((string)(base["commvalue"]));
                }
                set
                {
                    base["commvalue"] = value;
                }
            }
        }

        /// <summary>
        /// Stored form of Form1.struct_pic_button, with one section per button in picbuttonGroup.
        /// It has no select attribute, so readpicbutton always returns select as false. Size and
        /// Color values are turned into attribute text by their type converters when the file is
        /// saved.
        /// </summary>
        public sealed class classpicbutton : ConfigurationSection
        {
            [ConfigurationProperty("size")]
            public System.Drawing.Size size
            {
                get
                {
                    return ((System.Drawing.Size)(base["size"]));
                }
                set
                {
                    base["size"] = value;
                }
            }
            [ConfigurationProperty("image")]
            public string image
            {
                get
                {
                    return ((string)(base["image"]));
                }
                set
                {
                    base["image"] = value;
                }
            }
            /// <summary>
            /// Flag copied through unchanged by writepicbutton and readpicbutton. It is false in
            /// the defaults that readpicbutton returns for a missing section.
            /// </summary>
            [ConfigurationProperty("percent")]
            public bool percent
            {
                get
                {
                    return ((bool)(base["percent"]));
                }
                set
                {
                    base["percent"] = value;
                }
            }
            /// <summary>
            /// Path and name pair. writepicbutton and readpicbutton store tubiaoname as an empty
            /// string when it is null or whitespace, while tubiaopath is copied as given.
            /// </summary>
            [ConfigurationProperty("tubiaopath")]
            public string tubiaopath
            {
                get
                {
                    return ((string)(base["tubiaopath"]));
                }
                set
                {
                    base["tubiaopath"] = value;
                }
            }
            [ConfigurationProperty("tubiaoname")]
            public string tubiaoname
            {
                get
                {
                    return ((string)(base["tubiaoname"]));
                }
                set
                {
                    base["tubiaoname"] = value;
                }
            }
            /// <summary>
            /// The two texts are copied unchanged in both directions. The colour values that go
            /// with them are normalised separately.
            /// </summary>
            [ConfigurationProperty("text_enter")]
            public string text_enter
            {
                get
                {
                    return ((string)(base["text_enter"]));
                }
                set
                {
                    base["text_enter"] = value;
                }
            }
            [ConfigurationProperty("text_out")]
            public string text_out
            {
                get
                {
                    return ((string)(base["text_out"]));
                }
                set
                {
                    base["text_out"] = value;
                }
            }
            /// <summary>
            /// Stored colour of the entered-state text. It is paired with a reference name in
            /// text_enter_color_path and a number in text_enter_color_index below.
            /// </summary>
            [ConfigurationProperty("text_enter_color")]
            public System.Drawing.Color text_enter_color
            {
                get
                {
                    return ((System.Drawing.Color)(base["text_enter_color"]));
                }
                set
                {
                    base["text_enter_color"] = value;
                }
            }

            /// <summary>
            /// Reference name for text_enter_color. When this name is blank, the write and read
            /// code forces it to an empty string and the index to -1, so an empty path never comes
            /// with a usable index.
            /// </summary>
            [ConfigurationProperty("text_enter_color_path")]
            public string text_enter_color_path
            {
                get
                {
                    return ((string)(base["text_enter_color_path"]));
                }
                set
                {
                    base["text_enter_color_path"] = value;
                }
            }
            /// <summary>
            /// Kept only when it lies between 1 and 15, checked both when writing and when reading.
            /// Any other value, including 0 and 16, is stored and returned as -1.
            /// </summary>
            [ConfigurationProperty("text_enter_color_index")]
            public int text_enter_color_index
            {
                get
                {
                    return ((int)(base["text_enter_color_index"]));
                }
                set
                {
                    base["text_enter_color_index"] = value;
                }
            }

            /// <summary>
            /// Colour of the out-state text. It follows the same path and index rule as
            /// text_enter_color, with its own pair of fields below.
            /// </summary>
            [ConfigurationProperty("text_out_color")]
            public System.Drawing.Color text_out_color
            {
                get
                {
                    return ((System.Drawing.Color)(base["text_out_color"]));
                }
                set
                {
                    base["text_out_color"] = value;
                }
            }

            [ConfigurationProperty("text_out_color_path")]
            public string text_out_color_path
            {
                get
                {
                    return ((string)(base["text_out_color_path"]));
                }
                set
                {
                    base["text_out_color_path"] = value;
                }
            }
            [ConfigurationProperty("text_out_color_index")]
            public int text_out_color_index
            {
                get
                {
                    return ((int)(base["text_out_color_index"]));
                }
                set
                {
                    base["text_out_color_index"] = value;
                }
            }

            /// <summary>
            /// Float copied unchanged. readpicbutton returns 0.6 only when the section is missing;
            /// otherwise it returns whatever value is stored.
            /// </summary>
            [ConfigurationProperty("xishu")]
            public float xishu
            {
                get
                {
                    return ((float)(base["xishu"]));
                }
                set
                {
                    base["xishu"] = value;
                }
            }
            /// <summary>
            /// Copied unchanged. It defaults to true in readpicbutton when the section is missing.
            /// </summary>
            [ConfigurationProperty("button2")]
            public bool button2
            {
                get
                {
                    return ((bool)(base["button2"]));
                }
                set
                {
                    base["button2"] = value;
                }
            }
            /// <summary>
            /// Second path and name pair. Unlike tubiaoname, both parts are stored and read back
            /// exactly as given, without turning blanks into an empty string.
            /// </summary>
            [ConfigurationProperty("tubiaopathsecond")]
            public string tubiaopathsecond
            {
                get
                {
                    return ((string)(base["tubiaopathsecond"]));
                }
                set
                {
                    base["tubiaopathsecond"] = value;
                }
            }
            [ConfigurationProperty("tubiaonamesecond")]
            public string tubiaonamesecond
            {
                get
                {
                    return ((string)(base["tubiaonamesecond"]));
                }
                set
                {
                    base["tubiaonamesecond"] = value;
                }
            }
        }

        /// <summary>
        /// Stored form of Form1.struct_LCD_button, shared by two groups: lcdbuttonGroup through
        /// writelcdbutton and readlcdbutton, and cachebuttonGroup through writecachebutton and
        /// readcachebutton. Fields that the file cannot hold directly are flattened here: textalign
        /// as the enum's int value, com as comma-separated decimal bytes, and each colour as a
        /// Color plus an optional path and index.
        /// </summary>
        public sealed class classlcdbutton : ConfigurationSection
        {
            /// <summary>
            /// Unlike classpicbutton, this section stores select, so readlcdbutton and
            /// readcachebutton return the saved value instead of false.
            /// </summary>
            [ConfigurationProperty("select")]
            public bool select
            {
                get
                {
                    return ((bool)(base["select"]));
                }
                set
                {
                    base["select"] = value;
                }
            }
            /// <summary>
            /// byte, so only 0 to 255 can be stored. The readers default it to 0 when the section
            /// is missing.
            /// </summary>
            [ConfigurationProperty("buttonindex")]
            public byte buttonindex
            {
                get
                {
                    return ((byte)(base["buttonindex"]));
                }
                set
                {
                    base["buttonindex"] = value;
                }
            }

            /// <summary>
            /// Copied unchanged by both LCD and cache write and read pairs. It defaults to false
            /// when the section is missing.
            /// </summary>
            [ConfigurationProperty("percent")]
            public bool percent
            {
                get
                {
                    return ((bool)(base["percent"]));
                }
                set
                {
                    base["percent"] = value;
                }
            }
            [ConfigurationProperty("location_text")]
            public System.Drawing.Point location_text
            {
                get
                {
                    return ((System.Drawing.Point)(base["location_text"]));
                }
                set
                {
                    base["location_text"] = value;
                }
            }
            [ConfigurationProperty("size_text")]
            public System.Drawing.Size size_text
            {
                get
                {
                    return ((System.Drawing.Size)(base["size_text"]));
                }
                set
                {
                    base["size_text"] = value;
                }
            }
            /// <summary>
            /// The Font is kept as converter text. For a missing section, the readers return null
            /// here instead of a Font, so code using the result must allow a null font.
            /// </summary>
            [ConfigurationProperty("text_font")]
            public System.Drawing.Font text_font
            {
                get
                {
                    return ((System.Drawing.Font)(base["text_font"]));
                }
                set
                {
                    base["text_font"] = value;
                }
            }
            [ConfigurationProperty("text_color")]
            public System.Drawing.Color text_color
            {
                get
                {
                    return ((System.Drawing.Color)(base["text_color"]));
                }
                set
                {
                    base["text_color"] = value;
                }
            }
            [ConfigurationProperty("text_color_path")]
            public string text_color_path
            {
                get
                {
                    return ((string)(base["text_color_path"]));
                }
                set
                {
                    base["text_color_path"] = value;
                }
            }
            /// <summary>
            /// Index that goes with text_color_path. The writers and readers keep it only between 1
            /// and 15 and only while a path is present; otherwise it becomes -1.
            /// </summary>
            [ConfigurationProperty("text_color_index")]
            public int text_color_index
            {
                get
                {
                    return ((int)(base["text_color_index"]));
                }
                set
                {
                    base["text_color_index"] = value;
                }
            }
            /// <summary>
            /// Integer value of Form1.LCD_button_textalign. The readers cast it straight back, so a
            /// stored number with no matching enum member still comes back as an enum value,
            /// without an error.
            /// </summary>
            [ConfigurationProperty("textalign")]
            public int textalign
            {
                get
                {
                    return ((int)(base["textalign"]));
                }
                set
                {
                    base["textalign"] = value;
                }
            }
            [ConfigurationProperty("text")]
            public string text
            {
                get
                {
                    return ((string)(base["text"]));
                }
                set
                {
                    base["text"] = value;
                }
            }
            [ConfigurationProperty("location_out")]
            public System.Drawing.Point location_out
            {
                get
                {
                    return ((System.Drawing.Point)(base["location_out"]));
                }
                set
                {
                    base["location_out"] = value;
                }
            }
            [ConfigurationProperty("size_out")]
            public System.Drawing.Size size_out
            {
                get
                {
                    return ((System.Drawing.Size)(base["size_out"]));
                }
                set
                {
                    base["size_out"] = value;
                }
            }
            [ConfigurationProperty("text_out")]
            public string text_out
            {
                get
                {
                    return ((string)(base["text_out"]));
                }
                set
                {
                    base["text_out"] = value;
                }
            }
            [ConfigurationProperty("text_out_color")]
            public System.Drawing.Color text_out_color
            {
                get
                {
                    return ((System.Drawing.Color)(base["text_out_color"]));
                }
                set
                {
                    base["text_out_color"] = value;
                }
            }
            [ConfigurationProperty("text_out_color_path")]
            public string text_out_color_path
            {
                get
                {
                    return ((string)(base["text_out_color_path"]));
                }
                set
                {
                    base["text_out_color_path"] = value;
                }
            }
            [ConfigurationProperty("text_out_color_index")]
            public int text_out_color_index
            {
                get
                {
                    return ((int)(base["text_out_color_index"]));
                }
                set
                {
                    base["text_out_color_index"] = value;
                }
            }
            /// <summary>
            /// Position, size, text and colour of the entered state. These mirror the out-state
            /// fields above and are copied the same way.
            /// </summary>
            [ConfigurationProperty("location_Enter")]
            public System.Drawing.Point location_Enter
            {
                get
                {
                    return ((System.Drawing.Point)(base["location_Enter"]));
                }
                set
                {
                    base["location_Enter"] = value;
                }
            }
            [ConfigurationProperty("size_Enter")]
            public System.Drawing.Size size_Enter
            {
                get
                {
                    return ((System.Drawing.Size)(base["size_Enter"]));
                }
                set
                {
                    base["size_Enter"] = value;
                }
            }
            [ConfigurationProperty("text_Enter")]
            public string text_Enter
            {
                get
                {
                    return ((string)(base["text_Enter"]));
                }
                set
                {
                    base["text_Enter"] = value;
                }
            }
            [ConfigurationProperty("text_Enter_color")]
            public System.Drawing.Color text_Enter_color
            {
                get
                {
                    return ((System.Drawing.Color)(base["text_Enter_color"]));
                }
                set
                {
                    base["text_Enter_color"] = value;
                }
            }
            [ConfigurationProperty("text_Enter_color_path")]
            public string text_Enter_color_path
            {
                get
                {
                    return ((string)(base["text_Enter_color_path"]));
                }
                set
                {
                    base["text_Enter_color_path"] = value;
                }
            }
            [ConfigurationProperty("text_Enter_color_index")]
            public int text_Enter_color_index
            {
                get
                {
                    return ((int)(base["text_Enter_color_index"]));
                }
                set
                {
                    base["text_Enter_color_index"] = value;
                }
            }
            /// <summary>
            /// Path string copied unchanged. It defaults to an empty string when the section is
            /// missing.
            /// </summary>
            [ConfigurationProperty("image_path_back")]
            public string image_path_back
            {
                get
                {
                    return ((string)(base["image_path_back"]));
                }
                set
                {
                    base["image_path_back"] = value;
                }
            }
            [ConfigurationProperty("size")]
            public System.Drawing.Size size
            {
                get
                {
                    return ((System.Drawing.Size)(base["size"]));
                }
                set
                {
                    base["size"] = value;
                }
            }
            [ConfigurationProperty("location")]
            public System.Drawing.Point location
            {
                get
                {
                    return ((System.Drawing.Point)(base["location"]));
                }
                set
                {
                    base["location"] = value;
                }
            }
            /// <summary>
            /// Comma-separated decimal list built from the struct's byte array. For example {1,
            /// 255, 16} is stored as "1,255,16", and an empty or null array as an empty string.
            /// </summary>
            [ConfigurationProperty("com")]
            public string com
            {
                get
                {
                    return ((string)(base["com"]));
                }
                set
                {
                    base["com"] = value;
                }
            }

            /// <summary>
            /// The two command strings, their names, continue flags, cycle times, repeat counts and
            /// flags are all copied field by field, with no checks in either direction.
            /// </summary>
            [ConfigurationProperty("coma")]
            public string coma
            {
                get
                {
                    return ((string)(base["coma"]));
                }
                set
                {
                    base["coma"] = value;
                }
            }
            [ConfigurationProperty("comb")]
            public string comb
            {
                get
                {
                    return ((string)(base["comb"]));
                }
                set
                {
                    base["comb"] = value;
                }
            }
            [ConfigurationProperty("comcontinuea")]
            public bool comcontinuea
            {
                get
                {
                    return ((bool)(base["comcontinuea"]));
                }
                set
                {
                    base["comcontinuea"] = value;
                }
            }
            [ConfigurationProperty("comcontinueb")]
            public bool comcontinueb
            {
                get
                {
                    return ((bool)(base["comcontinueb"]));
                }
                set
                {
                    base["comcontinueb"] = value;
                }
            }
            [ConfigurationProperty("comnameb")]
            public string comnameb
            {
                get
                {
                    return ((string)(base["comnameb"]));
                }
                set
                {
                    base["comnameb"] = value;
                }
            }
            [ConfigurationProperty("comnamea")]
            public string comnamea
            {
                get
                {
                    return ((string)(base["comnamea"]));
                }
                set
                {
                    base["comnamea"] = value;
                }
            }
            /// <summary>
            /// Copied unchanged. The readers default it to 0 when the section is missing.
            /// </summary>
            [ConfigurationProperty("comaCyclestime")]
            public int comaCyclestime
            {
                get
                {
                    return ((int)(base["comaCyclestime"]));
                }
                set
                {
                    base["comaCyclestime"] = value;
                }
            }
            [ConfigurationProperty("comanointerferential")]
            public bool comanointerferential
            {
                get
                {
                    return ((bool)(base["comanointerferential"]));
                }
                set
                {
                    base["comanointerferential"] = value;
                }
            }
            [ConfigurationProperty("combCyclestime")]
            public int combCyclestime
            {
                get
                {
                    return ((int)(base["combCyclestime"]));
                }
                set
                {
                    base["combCyclestime"] = value;
                }
            }

            /// <summary>
            /// Copied unchanged. The readers default combtimes and comatimes to 1, not 0, when the
            /// section is missing.
            /// </summary>
            [ConfigurationProperty("combtimes")]
            public int combtimes
            {
                get
                {
                    return ((int)(base["combtimes"]));
                }
                set
                {
                    base["combtimes"] = value;
                }
            }
            [ConfigurationProperty("comatimes")]
            public int comatimes
            {
                get
                {
                    return ((int)(base["comatimes"]));
                }
                set
                {
                    base["comatimes"] = value;
                }
            }

            [ConfigurationProperty("combnointerferential")]
            public bool combnointerferential
            {
                get
                {
                    return ((bool)(base["combnointerferential"]));
                }
                set
                {
                    base["combnointerferential"] = value;
                }
            }
            [ConfigurationProperty("xishu")]
            public float xishu
            {
                get
                {
                    return ((float)(base["xishu"]));
                }
                set
                {
                    base["xishu"] = value;
                }
            }
            [ConfigurationProperty("tubiaopath")]
            public string tubiaopath
            {
                get
                {
                    return ((string)(base["tubiaopath"]));
                }
                set
                {
                    base["tubiaopath"] = value;
                }
            }
            [ConfigurationProperty("tubiaoname")]
            public string tubiaoname
            {
                get
                {
                    return ((string)(base["tubiaoname"]));
                }
                set
                {
                    base["tubiaoname"] = value;
                }
            }
            /// <summary>
            /// A default Color, one for which IsEmpty is true, is never stored here. The writers
            /// replace it with transparent black FromArgb(0, 0, 0, 0) and clear backcolorpath and
            /// backcolorindex.
            /// </summary>
            [ConfigurationProperty("backcolor")]
            public System.Drawing.Color backcolor
            {
                get
                {
                    return ((System.Drawing.Color)(base["backcolor"]));
                }
                set
                {
                    base["backcolor"] = value;
                }
            }
            /// <summary>
            /// Set independently of backcolor. The readers default it to true when the section is
            /// missing.
            /// </summary>
            [ConfigurationProperty("enablebackcolor")]
            public bool enablebackcolor
            {
                get
                {
                    return ((bool)(base["enablebackcolor"]));
                }
                set
                {
                    base["enablebackcolor"] = value;
                }
            }
            [ConfigurationProperty("backcolorpath")]
            public string backcolorpath
            {
                get
                {
                    return ((string)(base["backcolorpath"]));
                }
                set
                {
                    base["backcolorpath"] = value;
                }
            }
            [ConfigurationProperty("backcolorindex")]
            public int backcolorindex
            {
                get
                {
                    return ((int)(base["backcolorindex"]));
                }
                set
                {
                    base["backcolorindex"] = value;
                }
            }
            [ConfigurationProperty("label2")]
            public string label2
            {
                get
                {
                    return ((string)(base["label2"]));
                }
                set
                {
                    base["label2"] = value;
                }
            }
            /// <summary>
            /// byte, so the stored value is limited to 0 to 255. It defaults to 0 when the section
            /// is missing.
            /// </summary>
            [ConfigurationProperty("label2size")]
            public byte label2size
            {
                get
                {
                    return ((byte)(base["label2size"]));
                }
                set
                {
                    base["label2size"] = value;
                }
            }
            [ConfigurationProperty("tubiaopathsecond")]
            public string tubiaopathsecond
            {
                get
                {
                    return ((string)(base["tubiaopathsecond"]));
                }
                set
                {
                    base["tubiaopathsecond"] = value;
                }
            }
            [ConfigurationProperty("tubiaonamesecond")]
            public string tubiaonamesecond
            {
                get
                {
                    return ((string)(base["tubiaonamesecond"]));
                }
                set
                {
                    base["tubiaonamesecond"] = value;
                }
            }
        }

        /// <summary>
        /// Stored form of Form1.struct_LCD_time in lcdtimeGroup. Its back colour uses the same
        /// colour, path and index scheme as the button sections, with the index kept only between 1
        /// and 15.
        /// </summary>
        public sealed class classlcdtime : ConfigurationSection
        {
            [ConfigurationProperty("size")]
            public System.Drawing.Size size
            {
                get
                {
                    return ((System.Drawing.Size)(base["size"]));
                }
                set
                {
                    base["size"] = value;
                }
            }
            [ConfigurationProperty("location")]
            public System.Drawing.Point location
            {
                get
                {
                    return ((System.Drawing.Point)(base["location"]));
                }
                set
                {
                    base["location"] = value;
                }
            }
            [ConfigurationProperty("folder_path")]
            public string folder_path
            {
                get
                {
                    return ((string)(base["folder_path"]));
                }
                set
                {
                    base["folder_path"] = value;
                }
            }
            [ConfigurationProperty("image_path")]
            public string image_path
            {
                get
                {
                    return ((string)(base["image_path"]));
                }
                set
                {
                    base["image_path"] = value;
                }
            }
            [ConfigurationProperty("backcolor")]
            public System.Drawing.Color backcolor
            {
                get
                {
                    return ((System.Drawing.Color)(base["backcolor"]));
                }
                set
                {
                    base["backcolor"] = value;
                }
            }
            [ConfigurationProperty("backcolorpath")]
            public string backcolorpath
            {
                get
                {
                    return ((string)(base["backcolorpath"]));
                }
                set
                {
                    base["backcolorpath"] = value;
                }
            }
            [ConfigurationProperty("backcolorindex")]
            public int backcolorindex
            {
                get
                {
                    return ((int)(base["backcolorindex"]));
                }
                set
                {
                    base["backcolorindex"] = value;
                }
            }
        }

        /// <summary>
        /// Single section outside any group, holding one Size. readlcdsize returns 272 by 480 when
        /// it is absent.
        /// </summary>
        public sealed class classlcdsize : ConfigurationSection
        {
            [ConfigurationProperty("size")]
            public System.Drawing.Size size
            {
                get
                {
                    return ((System.Drawing.Size)(base["size"]));
                }
                set
                {
                    base["size"] = value;
                }
            }
        }
        /// <summary>
        /// Single section outside any group, holding one path string. writelcdback writes it,
        /// readlcdback reads it and deletelcdback removes it.
        /// </summary>
        public sealed class classlcdbackimage : ConfigurationSection
        {
            [ConfigurationProperty("backpath")]
            public string backpath
            {
                get
                {
                    return ((string)(base["backpath"]));
                }
                set
                {
                    base["backpath"] = value;
                }
            }
        }

        /// <summary>
        /// Single section outside any group, holding the fields of a
        /// LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct: the colour, its name as bordercolorpath
        /// and its index as bordercolorindex.
        /// </summary>
        public sealed class classlcdbordercolor : ConfigurationSection
        {
            [ConfigurationProperty("bordercolor")]
            public System.Drawing.Color bordercolor
            {
                get
                {
                    return ((System.Drawing.Color)(base["bordercolor"]));
                }
                set
                {
                    base["bordercolor"] = value;
                }
            }
            [ConfigurationProperty("bordercolorpath")]
            public string bordercolorpath
            {
                get
                {
                    return ((string)(base["bordercolorpath"]));
                }
                set
                {
                    base["bordercolorpath"] = value;
                }
            }
            [ConfigurationProperty("bordercolorindex")]
            public int bordercolorindex
            {
                get
                {
                    return ((int)(base["bordercolorindex"]));
                }
                set
                {
                    base["bordercolorindex"] = value;
                }
            }
        }

        /// <summary>
        /// Single section outside any group, holding only a colour, with no path or index.
        /// readlcdbackcolor returns a half-transparent grey when it is absent.
        /// </summary>
        public sealed class classlcdbackcolor : ConfigurationSection
        {
            [ConfigurationProperty("backcolor")]
            public System.Drawing.Color backcolor
            {
                get
                {
                    return ((System.Drawing.Color)(base["backcolor"]));
                }
                set
                {
                    base["backcolor"] = value;
                }
            }
        }

        public sealed class classlanguage : ConfigurationSection
        {
            /// <summary>
            /// The constant language names both this attribute and the section itself in
            /// writelanguage and readlanguage. The stored element is therefore language, with a
            /// language attribute holding the number.
            /// </summary>
            [ConfigurationProperty(contorl.language)]
            public int language
            {
                get
                {
                    return ((int)(base[contorl.language]));
                }
                set
                {
                    base[contorl.language] = value;
                }
            }
        }

        /// <summary>
        /// Stored form of Form1.struct_pic_time. Unlike the other sections, its size is a
        /// "width,height" string. writepictime formats it and readpictime splits it, so a value
        /// without a comma makes readpictime throw.
        /// </summary>
        public sealed class classpictime : ConfigurationSection
        {
            [ConfigurationProperty("size")]
            public string size
            {
                get
                {
                    return ((string)(base["size"]));
                }
                set
                {
                    base["size"] = value;
                }
            }
            [ConfigurationProperty("image")]
            public string image
            {
                get
                {
                    return ((string)(base["image"]));
                }
                set
                {
                    base["image"] = value;
                }
            }
            [ConfigurationProperty("path")]
            public string path
            {
                get
                {
                    return ((string)(base["path"]));
                }
                set
                {
                    base["path"] = value;
                }
            }
        }
        /// <summary>
        /// Group and section names. The configuration API uses them, and yichu also uses them as
        /// XML element and sectionGroup names. Renaming one leaves data saved under the old name
        /// out of reach of every method here.
        /// </summary>
        private const string picbuttonGroup = "picbuttonGroup";
        private const string pictimeGroup = "pictimeGroup";
        private const string lcdbuttonGroup = "lcdbuttonGroup";
        private const string cachebuttonGroup = "cachebuttonGroup";
        private const string lcdtimeGroup = "lcdtimeGroup";
        private const string lcdbackimage = "lcdbackimage";
        private const string lcdsize = "lcdsize";
        private const string lcdbordercolor = "lcdbordercolor";
        private const string lcdbackcolor = "lcdbackcolor";
        private const string language = "language";
        private const string commandGroup = "commandGroup";
        public static string name123;
        public static Form1.struct_LCD_button temp123;
        /// <summary>
        /// Base file name passed to OpenExeConfiguration, which adds ".config" to it. yichu builds
        /// the same file path by adding ".config" itself, so both places always refer to the same
        /// file.
        /// </summary>
        public static string configurename = "app1.exe";

        /// <summary>
        /// Gives the stored section old the values of models, which replaces it: Mono's
        /// ConfigurationSectionCollection cannot remove a section and add one of that name again.
        /// </summary>
        private static void xieru(ConfigurationSection old, ConfigurationSection models)
        {
            // Properties are taken from the runtime type of models and written into old. old must
            // therefore be an instance of the same section type; each caller gets old by casting
            // the found section to the type of models.
            foreach (System.Reflection.PropertyInfo property in models.GetType().GetProperties())
            {
                // Only properties marked with ConfigurationPropertyAttribute are copied. This
                // skips the public members inherited from ConfigurationSection, such as
                // SectionInformation. Passing false checks only the attribute on the property
                // itself.
                if (property.IsDefined(typeof(ConfigurationPropertyAttribute), false))
                {
                    // Each setter writes into old through base[...], so the new value is held by
                    // the Configuration that owns old. It reaches the file when that object is
                    // saved.
                    property.SetValue(old, property.GetValue(models, null), null);
                }
            }
        }

        /// <summary>
        /// Removes the section name (every section of the group when name is null) from the
        /// stored configuration and opens it again. This is done on the file itself because
        /// Mono's ConfigurationSectionCollection keeps a removed section: Remove leaves it in the
        /// file, a later Add of the same name throws, and Clear throws.
        /// </summary>
        private static System.Configuration.Configuration yichu(string group, string name)
        {
            // The same file that OpenExeConfiguration opens for Form1.datapath and configurename,
            // with the ".config" suffix written out here.
            string path = Form1.datapath + "\\" + configurename + ".config";
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(path);
            // With no group, the declarations are looked up directly under configSections;
            // otherwise under the sectionGroup whose name attribute equals group. This node must
            // exist. The callers reach yichu only after finding the section or group through the
            // configuration API.
            System.Xml.XmlNode declared = doc.SelectSingleNode("/configuration/configSections" + (group == null ? "" : "/sectionGroup[@name='" + group + "']"));
            // Stored data sits under the root element for ungrouped sections, and under an element
            // named after the group otherwise. That element can be missing, which the null check
            // below allows for.
            System.Xml.XmlNode stored = doc.SelectSingleNode("/configuration" + (group == null ? "" : "/" + group));
            // A null name selects every section declaration of the group. ToList takes a snapshot
            // first, so removing children does not change the node list being walked.
            foreach (System.Xml.XmlNode node in declared.SelectNodes(name == null ? "section" : "section[@name='" + name + "']").Cast<System.Xml.XmlNode>().ToList())
            {
                declared.RemoveChild(node);
            }
            if (stored != null)
            {
                // Removes the data elements whose element names match the declarations just
                // dropped. With a null name, every child element of the group is removed.
                foreach (System.Xml.XmlNode node in stored.SelectNodes(name == null ? "*" : name).Cast<System.Xml.XmlNode>().ToList())
                {
                    stored.RemoveChild(node);
                }
            }
            // Mono writes an empty group back as <sectionGroup ... /> and then cannot read the
            // file again, so a group left empty is removed with its stored element.
            if (group != null && declared.SelectNodes("section").Count == 0)
            {
                declared.ParentNode.RemoveChild(declared);
                if (stored != null) stored.ParentNode.RemoveChild(stored);
            }
            // The edited XML is saved before reopening, so the Configuration returned below no
            // longer contains the removed sections. A Configuration the caller opened before this
            // call still holds the old content.
            doc.Save(path);
            // The callers take this new object and call Save on it. It has no pending changes.
            return System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
        }
        /// <summary>
        /// Returns the pictimeGroup entry called name. If the group or the section is missing, it
        /// returns a struct with an empty name, zero size and empty paths, so callers can recognise
        /// a miss by the empty name. select is not stored and always comes back false.
        /// </summary>
        public static Form1.struct_pic_time readpictime(string name)
        {
            Form1.struct_pic_time pictime;
            pictime.name = "";
            pictime.size = new System.Drawing.Size(0, 0);
            pictime.image_path = "";   
            pictime.folder_path = "";
            pictime.select = false;



            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);



            if (Config.GetSectionGroup(pictimeGroup) == null)
            {
                return pictime;
            }
            else
            {
                classpictime sectionKey = (classpictime)Config.GetSectionGroup(pictimeGroup).Sections.Get(name);
                if (sectionKey == null)
                {

                    return pictime;
                }
                else
                {
                    pictime.name = name;
                    // Parses the "width,height" text written by writepictime: "120,40" gives
                    // Size(120, 40). int.Parse throws on a part that is not an integer, and a
                    // value without a comma fails when index 1 is read.
                    pictime.size = new System.Drawing.Size(int.Parse(sectionKey.size.Split(',')[0]), int.Parse(sectionKey.size.Split(',')[1]));
                    pictime.image_path = sectionKey.image;
                    pictime.folder_path = sectionKey.path;
                    pictime.select = false;
                    return pictime;
                }
            }

        }
        /// <summary>
        /// Creates or updates the pictime section named pictime.name. The group is created the
        /// first time it is needed. An existing section is already attached to the Configuration,
        /// so xieru updates it field by field; a new section object is attached with Add. The file
        /// is saved before the method returns.
        /// </summary>
        public static void writepictime(Form1.struct_pic_time pictime)
        {
            contorl.classpictime models = new contorl.classpictime();
            // Size is flattened to text here, for example Size(120, 40) becomes "120,40", which
            // readpictime splits back apart.
            models.size = pictime.size.Width.ToString() + "," + pictime.size.Height.ToString();
            models.image = pictime.image_path;
            models.path = pictime.folder_path;


            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            if (Config.GetSectionGroup(pictimeGroup) == null)
            {
                Config.SectionGroups.Add(pictimeGroup, new System.Configuration.ConfigurationSectionGroup());
            }

            //定义section的名字
            classpictime objSection = (classpictime)Config.GetSectionGroup(pictimeGroup).Sections.Get(pictime.name);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.GetSectionGroup(pictimeGroup).Sections.Add(pictime.name, (System.Configuration.ConfigurationSection)models);


            // Modified mode writes only the values changed on this Configuration. Attributes of
            // other sections that were not touched stay as they are in the file.
            Config.Save(ConfigurationSaveMode.Modified);
            // Makes ConfigurationManager reload the section of that name from disk on its next
            // access. The methods here reopen the file on every call anyway.
            System.Configuration.ConfigurationManager.RefreshSection(pictimeGroup);
        }
        /// <summary>
        /// Removes pictime&lt;N&gt; by moving every later entry down one number and then removing
        /// the last one, which is now a duplicate. The names stay pictime1 up to the new count.
        /// Example with five entries, deleting "pictime2": 3 becomes 2, 4 becomes 3, 5 becomes 4,
        /// then pictime5 is removed.
        /// </summary>
        public static void deletepictime(string name)
        {

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            // The group must already exist, because its Sections are read directly. count is also
            // taken as the highest number in use, which holds only while the names run from 1 to
            // count with no gaps.
            int count = Config.GetSectionGroup(pictimeGroup).Sections.Count;
            // The number after the prefix: "pictime12" gives 12. Substring skips seven characters
            // without checking them, so the name must start with the prefix and be followed by
            // digits, or int.Parse throws.
            int index = int.Parse(name.Substring("pictime".Length).Trim());
            Form1.struct_pic_time pictime;
            // When the deleted entry is the last one, index equals count and the loop does not
            // run; only the removal below takes place.
            for (int i = index; i < count; i++)
            {
                // Each writepictime call opens, changes and saves the file on its own. Every step
                // of the shift is therefore on disk before the next entry is read.
                pictime = readpictime("pictime" + (i + 1).ToString());
                pictime.name = "pictime" + (i + 0).ToString();
                writepictime(pictime);
            }
            // Reopened because the Config from the start of the method was opened before any of
            // the writes in the loop.
            Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            //定义section的名字
            classpictime objSection = (classpictime)Config.GetSectionGroup(pictimeGroup).Sections.Get("pictime" + count.ToString());

            // After the shift, the highest number holds a copy of the entry below it, or the
            // deleted entry itself if it was last. It is removed through yichu, which edits the
            // XML directly.
            if (objSection != null)
                Config = yichu(pictimeGroup, "pictime" + count.ToString());
            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(pictimeGroup);
        }
        /// <summary>
        /// Removes the whole pictimeGroup, both declarations and data, by calling yichu with a null
        /// name. yichu then also drops the empty sectionGroup. Nothing happens when the group does
        /// not exist.
        /// </summary>
        public static void deleteallpictime()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(pictimeGroup) == null)
            {

            }
            else
            {


                Config = yichu(pictimeGroup, null);
                Config.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(pictimeGroup);
            }
        }
        /// <summary>
        /// Number of sections in pictimeGroup, or 0 when the group does not exist. While names are
        /// kept without gaps by the delete methods, the entries are pictime1 up to
        /// pictime&lt;count&gt;.
        /// </summary>
        public static int countpictime()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(pictimeGroup) != null)
            {
                return Config.GetSectionGroup(pictimeGroup).Sections.Count;
            }
            return 0;
        }
        /// <summary>
        /// Converts a Form1.struct_pic_button into a classpicbutton and stores it under
        /// picbutton.name in picbuttonGroup, creating the group or the section when needed. Blank
        /// names and colour indexes outside the allowed range are cleaned up before storing, so
        /// readpicbutton always finds an empty path together with index -1.
        /// </summary>
        public static void writepicbutton(Form1.struct_pic_button picbutton)
        {
            contorl.classpicbutton models = new contorl.classpicbutton();
            models.size = picbutton.size;
            models.image = picbutton.image_path;
            models.percent = picbutton.percent;
            models.xishu = picbutton.xishu;
            models.button2 = picbutton.button2;
            models.tubiaopath = picbutton.tubiaopath;
            // A null or whitespace-only tubiaoname is stored as an empty string, so a value of
            // spaces does not come back unchanged.
            if (string.IsNullOrWhiteSpace(picbutton.tubiaoname))
            {
                models.tubiaoname = "";
            }
            else
            {
                models.tubiaoname = picbutton.tubiaoname;
            }
            models.text_enter = picbutton.text_enter;
            models.text_out = picbutton.text_out;
            models.text_enter_color = picbutton.text_enter_color;
            // Colour reference rule shared by every colour in this class. With no path, it stores
            // "" and -1. With a path, it keeps the index only if it lies between 1 and 15, so
            // index 0 and index 16 both become -1 and index 15 is kept.
            if (string.IsNullOrWhiteSpace(picbutton.text_enter_color_path))
            {
                models.text_enter_color_path = "";
                models.text_enter_color_index = -1;
            }
            else
            {
                models.text_enter_color_path = picbutton.text_enter_color_path;
                if (picbutton.text_enter_color_index < 16 && picbutton.text_enter_color_index > 0)
                {
                    models.text_enter_color_index = picbutton.text_enter_color_index;
                }
                else
                {
                    models.text_enter_color_index = -1;
                }
            }


            models.text_out_color = picbutton.text_out_color;

            // The out-state colour follows the same rule, with its own path and index.
            if (string.IsNullOrWhiteSpace(picbutton.text_out_color_path))
            {
                models.text_out_color_path = "";
                models.text_out_color_index = -1;
            }
            else
            {
                models.text_out_color_path = picbutton.text_out_color_path;
                if (picbutton.text_out_color_index < 16 && picbutton.text_out_color_index > 0)
                {
                    models.text_out_color_index = picbutton.text_out_color_index;
                }
                else
                {
                    models.text_out_color_index = -1;
                }
            }
            // The second name and path are stored exactly as given, without the blank check that
            // tubiaoname gets.
            models.tubiaonamesecond= picbutton.tubiaonamesecond;
            models.tubiaopathsecond = picbutton.tubiaopathsecond;


            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            // The first write into an empty file creates the group in memory; the Save below
            // writes it together with the new section.
            if (Config.GetSectionGroup(picbuttonGroup) == null)
            {
                Config.SectionGroups.Add(picbuttonGroup, new System.Configuration.ConfigurationSectionGroup());
            }

            //定义section的名字
            classpicbutton objSection = (classpicbutton)Config.GetSectionGroup(picbuttonGroup).Sections.Get(picbutton.name);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.GetSectionGroup(picbuttonGroup).Sections.Add(picbutton.name, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(picbuttonGroup);
        }
        /// <summary>
        /// Reads the button called name into a struct. It starts from defaults that are returned
        /// unchanged, with an empty name, when the group or the section is missing: zero size,
        /// xishu 0.6, button2 true, black text colours and indexes of -1. select is not stored and
        /// is always false.
        /// </summary>
        public static Form1.struct_pic_button readpicbutton(string name)
        {
            Form1.struct_pic_button picbutton;
            picbutton.name = "";
            picbutton.size = new System.Drawing.Size(0, 0);
            picbutton.image_path = "";
            picbutton.percent = false;
            picbutton.select = false;
            picbutton.xishu = 0.6f;
            picbutton.button2 = true;
            picbutton.tubiaopath = "";
            picbutton.tubiaoname = "";
            picbutton.text_enter = "";
            picbutton.text_out = "";
            picbutton.text_enter_color = System.Drawing.Color.Black;
            picbutton.text_enter_color_path = "";
            picbutton.text_enter_color_index = -1;
            picbutton.text_out_color = System.Drawing.Color.Black;
            picbutton.text_out_color_path = "";
            picbutton.text_out_color_index = -1;
            picbutton.tubiaopathsecond = "";
            picbutton.tubiaonamesecond = "";
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSectionGroup(picbuttonGroup) == null)
            {
                return picbutton;
            }
            else
            {
                classpicbutton sectionKey = (classpicbutton)Config.GetSectionGroup(picbuttonGroup).Sections.Get(name);
                if (sectionKey == null)
                {

                    return picbutton;
                }
                else
                {
                    picbutton.name = name;
                    picbutton.size = sectionKey.size;
                    picbutton.image_path = sectionKey.image;
                    picbutton.percent = sectionKey.percent;
                    picbutton.select = false;
                    picbutton.xishu =sectionKey.xishu;
                    picbutton.button2 = sectionKey.button2;
                    picbutton.tubiaopath = sectionKey.tubiaopath;
                    // Applies writepicbutton's clean-up again when reading. Values changed
                    // directly in the file still follow the rules that an empty path goes with -1
                    // and an index is kept only between 1 and 15.
                    if (string.IsNullOrWhiteSpace(sectionKey.tubiaoname))
                    {
                        picbutton.tubiaoname = "";
                    }
                    else
                    {
                        picbutton.tubiaoname = sectionKey.tubiaoname;
                    }
                    picbutton.text_enter = sectionKey.text_enter;
                    picbutton.text_out = sectionKey.text_out;
                    picbutton.text_enter_color = sectionKey.text_enter_color;
                    if (string.IsNullOrWhiteSpace(sectionKey.text_enter_color_path))
                    {
                        picbutton.text_enter_color_path = "";
                        picbutton.text_enter_color_index = -1;
                    }
                    else
                    {
                        picbutton.text_enter_color_path = sectionKey.text_enter_color_path;
                        if (sectionKey.text_enter_color_index < 16 && sectionKey.text_enter_color_index > 0)
                        {
                            picbutton.text_enter_color_index = sectionKey.text_enter_color_index;
                        }
                        else
                        {
                            picbutton.text_enter_color_index = -1;
                        }
                    }


                    picbutton.text_out_color = sectionKey.text_out_color;

                    if (string.IsNullOrWhiteSpace(sectionKey.text_out_color_path))
                    {
                        picbutton.text_out_color_path = "";
                        picbutton.text_out_color_index = -1;
                    }
                    else
                    {
                        picbutton.text_out_color_path = sectionKey.text_out_color_path;
                        if (sectionKey.text_out_color_index < 16 && sectionKey.text_out_color_index > 0)
                        {
                            picbutton.text_out_color_index = sectionKey.text_out_color_index;
                        }
                        else
                        {
                            picbutton.text_out_color_index = -1;
                        }
                    }
                    picbutton.tubiaopathsecond = sectionKey.tubiaopathsecond;
                    picbutton.tubiaonamesecond = sectionKey.tubiaonamesecond;

                    return picbutton;
                }
            }

        }
        /// <summary>
        /// Uses the same renumbering as deletepictime over picbutton1 up to picbutton&lt;count&gt;.
        /// Example with three buttons, deleting "picbutton1": 2 moves to 1, 3 moves to 2, then
        /// picbutton3 is removed.
        /// </summary>
        public static void deletepicbutton(string name)
        {

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            // The group must already exist here, because its Sections are read without a check.
            int count = Config.GetSectionGroup(picbuttonGroup).Sections.Count;
            int index = int.Parse(name.Substring("picbutton".Length).Trim());
            Form1.struct_pic_button picbutton;
            for (int i = index; i < count; i++)
            {
                picbutton = readpicbutton("picbutton" + (i + 1).ToString());
                picbutton.name = "picbutton" + (i + 0).ToString();
                writepicbutton(picbutton);
            }

            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(picbuttonGroup);
            // Opened after the loop, so the lookup below sees the entries already shifted by
            // writepicbutton.
            System.Configuration.Configuration Config12 = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            classpicbutton objSection = (classpicbutton)Config12.GetSectionGroup(picbuttonGroup).Sections.Get("picbutton" + count.ToString());

            // If the last number is missing, nothing is removed and the new Configuration is saved
            // without changes.
            if (objSection != null)
                Config12 = yichu(picbuttonGroup, "picbutton" + count.ToString());
            Config12.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(picbuttonGroup);
        }


        /// <summary>
        /// Removes every picture button and the picbuttonGroup declaration through yichu. Nothing
        /// happens when the group does not exist.
        /// </summary>
        public static void deleteallpicbutton()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(picbuttonGroup) == null)
            {

            }
            else
            {


                Config = yichu(picbuttonGroup, null);
                Config.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(picbuttonGroup);
            }
        }

        /// <summary>
        /// Number of picture button sections, or 0 when picbuttonGroup does not exist.
        /// </summary>
        public static int countpicbutton()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(picbuttonGroup) != null)
            {
                return Config.GetSectionGroup(picbuttonGroup).Sections.Count;
            }
            return 0;
        }

        /// <summary>
        /// Stores a Form1.struct_LCD_time under lcdtime.name in lcdtimeGroup. Like every LCD write
        /// and delete method here, it first sets Form1.needsavexml. The picture, cache, language
        /// and command methods do not set it.
        /// </summary>
        public static void writelcdtime(Form1.struct_LCD_time lcdtime)
        {
            Form1.needsavexml = true;    
            contorl.classlcdtime models = new contorl.classlcdtime();
            models.size = lcdtime.size;
            models.image_path = lcdtime.image_path;
            models.folder_path = lcdtime.folder_path;
            models.location = lcdtime.location;
            models.backcolor = lcdtime.backcolor;

            // Back colour reference: a blank path stores "" and -1. Otherwise the index is kept
            // only when it is between 1 and 15, so 0 is stored as -1.
            if (string.IsNullOrWhiteSpace(lcdtime.backcolorpath))
            {
                models.backcolorpath = "";
                models.backcolorindex = -1;
            }
            else
            {
                models.backcolorpath = lcdtime.backcolorpath;
                if (lcdtime.backcolorindex > 0 && lcdtime.backcolorindex < 16)
                {
                    models.backcolorindex = lcdtime.backcolorindex;
                }
                else
                {
                    models.backcolorindex = -1;
                }
            }
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            if (Config.GetSectionGroup(lcdtimeGroup) == null)
            {
                Config.SectionGroups.Add(lcdtimeGroup, new System.Configuration.ConfigurationSectionGroup());
            }

            //定义section的名字
            classlcdtime objSection = (classlcdtime)Config.GetSectionGroup(lcdtimeGroup).Sections.Get(lcdtime.name);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.GetSectionGroup(lcdtimeGroup).Sections.Add(lcdtime.name, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdtimeGroup);
        }
        /// <summary>
        /// Returns the lcdtimeGroup entry called name. If it is missing, the result has an empty
        /// name, zero size and location, transparent black FromArgb(0, 0, 0, 0) and index -1.
        /// </summary>
        public static Form1.struct_LCD_time readlcdtime(string name)
        {
            Form1.struct_LCD_time lcdtime;
            lcdtime.name = "";
            lcdtime.size = new System.Drawing.Size(0, 0);
            lcdtime.location = new System.Drawing.Point(0, 0);
            lcdtime.folder_path = "";
            lcdtime.image_path = "";
            lcdtime.backcolor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            lcdtime.backcolorpath = "";
            lcdtime.backcolorindex = -1;
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSectionGroup(lcdtimeGroup) == null)
            {
                return lcdtime;
            }
            else
            {
                classlcdtime sectionKey = (classlcdtime)Config.GetSectionGroup(lcdtimeGroup).Sections.Get(name);
                if (sectionKey == null)
                {

                    return lcdtime;
                }
                else
                {
                    lcdtime.name = name;
                    lcdtime.size = sectionKey.size;
                    lcdtime.folder_path = sectionKey.folder_path;
                    lcdtime.image_path = sectionKey.image_path;
                    lcdtime.backcolor = sectionKey.backcolor;
                    // Applies the same path and index clean-up as writelcdtime to the stored
                    // value.
                    if (string.IsNullOrWhiteSpace(sectionKey.backcolorpath))
                    {
                        lcdtime.backcolorpath = "";
                        lcdtime.backcolorindex = -1;
                    }
                    else
                    {
                        lcdtime.backcolorpath = sectionKey.backcolorpath;
                        if (sectionKey.backcolorindex > 0 && sectionKey.backcolorindex < 16)
                        {
                            lcdtime.backcolorindex = sectionKey.backcolorindex;
                        }
                        else
                        {
                            lcdtime.backcolorindex = -1;
                        }
                    }
                    lcdtime.location = sectionKey.location;
                    return lcdtime;
                }
            }
        }
        /// <summary>
        /// Deletes lcdtime&lt;N&gt; with the same shift-down scheme as the picture deletes. Every
        /// writelcdtime call inside the loop also sets needsavexml again.
        /// </summary>
        public static void deletelcdtime(string name)
        {
            Form1.needsavexml = true;
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            // The group must already exist. count is used as the highest number in use, which
            // assumes names from 1 to count with no gaps.
            int count = Config.GetSectionGroup(lcdtimeGroup).Sections.Count;
            // "lcdtime3" gives 3. The first seven characters are skipped without being checked.
            int index = int.Parse(name.Substring("lcdtime".Length).Trim());
            Form1.struct_LCD_time lcdtime;
            for (int i = index; i < count; i++)
            {
                lcdtime = readlcdtime("lcdtime" + (i + 1).ToString());
                lcdtime.name = "lcdtime" + (i + 0).ToString();
                writelcdtime(lcdtime);
            }

            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdtimeGroup);
            // Reopened after the loop so that the lookup of the last number sees what writelcdtime
            // saved.
            System.Configuration.Configuration Config1 = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            //定义section的名字
            classlcdtime objSection = (classlcdtime)Config1.GetSectionGroup(lcdtimeGroup).Sections.Get("lcdtime" + count.ToString());

            if (objSection != null)
                Config1 = yichu(lcdtimeGroup, "lcdtime" + count.ToString());
            Config1.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdtimeGroup);
        }
        /// <summary>
        /// Removes every LCD time entry and the group declaration, and sets needsavexml even when
        /// there is nothing to remove.
        /// </summary>
        public static void deletealllcdtime()
        {
            Form1.needsavexml = true;
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(lcdtimeGroup) == null)
            {

            }
            else
            {


                Config = yichu(lcdtimeGroup, null);
                Config.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(lcdtimeGroup);
            }
        }
        /// <summary>
        /// Number of LCD time sections, or 0 when lcdtimeGroup does not exist.
        /// </summary>
        public static int countlcdtime()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(lcdtimeGroup) != null)
            {
                return Config.GetSectionGroup(lcdtimeGroup).Sections.Count;
            }
            return 0;
        }
        /// <summary>
        /// Converts a Form1.struct_LCD_button into a classlcdbutton and stores it under
        /// lcdbutton.name in lcdbuttonGroup. Enum, byte array and colour references are flattened
        /// on the way as described on the section type. Sets Form1.needsavexml before anything
        /// else.
        /// </summary>
        public static void writelcdbutton(Form1.struct_LCD_button lcdbutton)
        {
            Form1.needsavexml = true;
            #region "write"
            contorl.classlcdbutton models = new contorl.classlcdbutton();
            models.select = lcdbutton.select;
            models.size = lcdbutton.size;
            models.buttonindex = lcdbutton.buttonindex;
            models.image_path_back = lcdbutton.image_path_back;
            models.text_Enter = lcdbutton.text_Enter;


            models.text_Enter_color = lcdbutton.text_Enter_color;

            // Entered-state text colour: a blank path stores "" and -1, and a path keeps its index
            // only between 1 and 15.
            if (string.IsNullOrWhiteSpace(lcdbutton.text_Enter_color_path))
            {
                models.text_Enter_color_path = "";
                models.text_Enter_color_index = -1;
            }
            else
            {
                models.text_Enter_color_path = lcdbutton.text_Enter_color_path;
                if (lcdbutton.text_Enter_color_index < 16 && lcdbutton.text_Enter_color_index > 0)
                {
                    models.text_Enter_color_index = lcdbutton.text_Enter_color_index;
                }
                else
                {
                    models.text_Enter_color_index = -1;
                }
            }

            models.text_out = lcdbutton.text_out;

            models.text_out_color = lcdbutton.text_out_color;

            if (string.IsNullOrWhiteSpace(lcdbutton.text_out_color_path))
            {
                models.text_out_color_path = "";
                models.text_out_color_index = -1;
            }
            else
            {
                models.text_out_color_path = lcdbutton.text_out_color_path;
                if (lcdbutton.text_out_color_index < 16 && lcdbutton.text_out_color_index > 0)
                {
                    models.text_out_color_index = lcdbutton.text_out_color_index;
                }
                else
                {
                    models.text_out_color_index = -1;
                }
            }

            models.location = lcdbutton.location;
            models.location_Enter = lcdbutton.location_Enter;
            models.location_out = lcdbutton.location_out;
            models.location_text = lcdbutton.location_text;
            models.percent = lcdbutton.percent;
            models.size_Enter = lcdbutton.size_Enter;
            models.size_out = lcdbutton.size_out;
            models.size_text = lcdbutton.size_text;
            models.text = lcdbutton.text;
            models.label2 = lcdbutton.label2;
            models.label2size = lcdbutton.label2size;
            // The enum is stored as its int value, and readlcdbutton casts it back.
            models.textalign =(int) lcdbutton.textalign;
            models.text_color = lcdbutton.text_color;

            // The plain text colour follows the same path and index rule.
            if (string.IsNullOrWhiteSpace(lcdbutton.text_color_path))
            {
                models.text_color_path = "";
                models.text_color_index = -1;
            }
            else
            {
                models.text_color_path = lcdbutton.text_color_path;
                if (lcdbutton.text_color_index < 16 && lcdbutton.text_color_index > 0)
                {
                    models.text_color_index = lcdbutton.text_color_index;
                }
                else
                {
                    models.text_color_index = -1;
                }
            }
            models.text_font = lcdbutton.text_font;
            models.coma = lcdbutton.coma;
            models.comb = lcdbutton.comb;
            models.comcontinuea = lcdbutton.comcontinuea;
            models.comcontinueb = lcdbutton.comcontinueb;
            models.comnamea = lcdbutton.comnamea;
            models.comnameb = lcdbutton.comnameb;
            models.comaCyclestime = lcdbutton.comaCyclestime;
            models.comanointerferential = lcdbutton.comanointerferential;
            models.combCyclestime = lcdbutton.combCyclestime;
            models.combnointerferential = lcdbutton.combnointerferential;
            models.comatimes = lcdbutton.comatimes;
            models.combtimes = lcdbutton.combtimes;
            models.xishu = lcdbutton.xishu;
            models.tubiaopath = lcdbutton.tubiaopath;
            models.tubiaoname = lcdbutton.tubiaoname;
            models.enablebackcolor = lcdbutton.enablebackcolor;
            // Color.IsEmpty is true only for the default Color value, not for a transparent
            // colour. An unset colour is stored as FromArgb(0, 0, 0, 0) with its reference
            // cleared. That value is not IsEmpty, so it reads back as an ordinary transparent
            // colour.
            if (lcdbutton.backcolor.IsEmpty)
            {
                models.backcolor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
                models.backcolorpath = "";
                models.backcolorindex = -1;
            }
            else
            {
                models.backcolor = lcdbutton.backcolor;
                // For a colour that is set, the path and index follow the same rule as the text
                // colours, with the range check written as greater than 0 and less than 16.
                if (string.IsNullOrWhiteSpace(lcdbutton.backcolorpath))
                {
                    models.backcolorpath = "";
                    models.backcolorindex = -1;
                }
                else
                {
                    models.backcolorpath = lcdbutton.backcolorpath;
                    if (lcdbutton.backcolorindex > 0 && lcdbutton.backcolorindex < 16)
                    {
                        models.backcolorindex = lcdbutton.backcolorindex;
                    }
                    else
                    {
                        models.backcolorindex = -1;
                    }
                }
            }
            // Joins the bytes as decimal text with commas between them and none at the end: {1,
            // 255, 16} gives "1,255,16", and a single {7} gives "7". The last element is added
            // outside the loop so that no comma follows it.
            if (lcdbutton.com != null && lcdbutton.com.Count() > 0)
            {
                string ss = "";
                for (int i = 0; i < lcdbutton.com.Count() - 1; i++)
                {
                    ss += lcdbutton.com[i].ToString() + ",";
                }
                ss += lcdbutton.com[lcdbutton.com.Count() - 1].ToString();
                models.com = ss;
            }
            else
            {
                models.com = "";
            }
            models.tubiaopathsecond = lcdbutton.tubiaopathsecond;
            models.tubiaonamesecond = lcdbutton.tubiaonamesecond;
            #endregion
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            if (Config.GetSectionGroup(lcdbuttonGroup) == null)
            {
                Config.SectionGroups.Add(lcdbuttonGroup, new System.Configuration.ConfigurationSectionGroup());
            }

            //定义section的名字
            classlcdbutton objSection = (classlcdbutton)Config.GetSectionGroup(lcdbuttonGroup).Sections.Get(lcdbutton.name);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.GetSectionGroup(lcdbuttonGroup).Sections.Add(lcdbutton.name, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdbuttonGroup);
        }
        /// <summary>
        /// Returns the lcdbuttonGroup entry called name, or the defaults below with an empty name
        /// when it is missing. Defaults to note: text_font null, comatimes and combtimes 1, xishu
        /// 0.6, enablebackcolor true, com an empty array and textalign inbottom.
        /// </summary>
        public static Form1.struct_LCD_button readlcdbutton(string name)
        {
            Form1.struct_LCD_button lcdbutton;
            lcdbutton.name = "";
            lcdbutton.select = false;
            lcdbutton.size = new System.Drawing.Size(0, 0);
            lcdbutton.image_path_back = "";

            lcdbutton.text_Enter = "";
            lcdbutton.text_Enter_color = System.Drawing.Color.Black;
            lcdbutton.text_Enter_color_path = "";
            lcdbutton.text_Enter_color_index = -1;

            lcdbutton.text_out = "";
            lcdbutton.text_out_color = System.Drawing.Color.Black;
            lcdbutton.text_out_color_path = "";
            lcdbutton.text_out_color_index = -1;

            lcdbutton.location = new System.Drawing.Point(0, 0);
            lcdbutton.location_Enter = new System.Drawing.Point(0, 0);
            lcdbutton.location_out = new System.Drawing.Point(0, 0);
            lcdbutton.location_text = new System.Drawing.Point(0, 0);
            lcdbutton.percent = false;
            lcdbutton.size_Enter = new System.Drawing.Size(0, 0);
            lcdbutton.size_out = new System.Drawing.Size(0, 0);
            lcdbutton.size_text = new System.Drawing.Size(0, 0);
            lcdbutton.text = "";
            lcdbutton.label2 = "";
            lcdbutton.label2size = 0;
            lcdbutton.text_font = null;
            lcdbutton.text_color = System.Drawing.Color.Black;
            lcdbutton.text_color_path = "";
            lcdbutton.text_color_index = -1;
            lcdbutton.coma = "";
            lcdbutton.comb = "";
            lcdbutton.comcontinuea = false;
            lcdbutton.comcontinueb = false;
            lcdbutton.comnamea = "";
            lcdbutton.comnameb = "";
            lcdbutton.comanointerferential = false;
            lcdbutton.combnointerferential = false;
            lcdbutton.comaCyclestime = 0;
            lcdbutton.combCyclestime = 0;
            lcdbutton.comatimes = 1;
            lcdbutton.combtimes = 1;
            lcdbutton.xishu = 0.6f;
            lcdbutton.tubiaopath = "";
            lcdbutton.tubiaoname = "";
            lcdbutton.backcolor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            lcdbutton.enablebackcolor = true;
            lcdbutton.backcolorpath = "";
            lcdbutton.backcolorindex = -1;
            lcdbutton.buttonindex = 0;
            lcdbutton.com = new byte[0];
            lcdbutton.textalign = Form1.LCD_button_textalign.inbottom;
            lcdbutton.tubiaopathsecond = "";
            lcdbutton.tubiaonamesecond = "";
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSectionGroup(lcdbuttonGroup) == null)
            {
                return lcdbutton;
            }
            else
            {
                classlcdbutton sectionKey = (classlcdbutton)Config.GetSectionGroup(lcdbuttonGroup).Sections.Get(name);
                if (sectionKey == null)
                {

                    return lcdbutton;
                }
                else
                {
                    lcdbutton.name = name;
                    lcdbutton.select = sectionKey.select;
                    lcdbutton.buttonindex = sectionKey.buttonindex;
                    lcdbutton.size = sectionKey.size;
                    lcdbutton.image_path_back = sectionKey.image_path_back;
                    lcdbutton.text_Enter = sectionKey.text_Enter;
                    lcdbutton.text_Enter_color = sectionKey.text_Enter_color;
                    if (string.IsNullOrWhiteSpace(sectionKey.text_Enter_color_path))
                    {
                        lcdbutton.text_Enter_color_path = "";
                        lcdbutton.text_Enter_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_Enter_color_path = sectionKey.text_Enter_color_path;
                        if (sectionKey.text_Enter_color_index < 16 && sectionKey.text_Enter_color_index > 0)
                        {
                            lcdbutton.text_Enter_color_index = sectionKey.text_Enter_color_index;
                        }
                        else
                        {
                            lcdbutton.text_Enter_color_index = -1;
                        }
                    }

                    lcdbutton.text_out = sectionKey.text_out;
                    lcdbutton.text_out_color = sectionKey.text_out_color;
                    if (string.IsNullOrWhiteSpace(sectionKey.text_out_color_path))
                    {
                        lcdbutton.text_out_color_path = "";
                        lcdbutton.text_out_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_out_color_path = sectionKey.text_out_color_path;
                        if (sectionKey.text_out_color_index < 16 && sectionKey.text_out_color_index > 0)
                        {
                            lcdbutton.text_out_color_index = sectionKey.text_out_color_index;
                        }
                        else
                        {
                            lcdbutton.text_out_color_index = -1;
                        }
                    }

                    lcdbutton.location = sectionKey.location;
                    lcdbutton.location_Enter = sectionKey.location_Enter;
                    lcdbutton.location_out = sectionKey.location_out;
                    lcdbutton.location_text = sectionKey.location_text;
                    lcdbutton.percent = sectionKey.percent;
                    lcdbutton.size_Enter = sectionKey.size_Enter;
                    lcdbutton.size_out = sectionKey.size_out;
                    lcdbutton.size_text = sectionKey.size_text;
                    lcdbutton.text = sectionKey.text;
                    lcdbutton.label2 = sectionKey.label2;
                    lcdbutton.label2size = sectionKey.label2size;
                    // Casts the stored int back to the enum, the reverse of what writelcdbutton
                    // does.
                    lcdbutton.textalign =(Form1.LCD_button_textalign) sectionKey.textalign;
                    lcdbutton.text_font = sectionKey.text_font;
                    lcdbutton.text_color = sectionKey.text_color;
                    if (string.IsNullOrWhiteSpace(sectionKey.text_color_path))
                    {
                        lcdbutton.text_color_path = "";
                        lcdbutton.text_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_color_path = sectionKey.text_color_path;
                        if (sectionKey.text_color_index < 16 && sectionKey.text_color_index > 0)
                        {
                            lcdbutton.text_color_index = sectionKey.text_color_index;
                        }
                        else
                        {
                            lcdbutton.text_color_index = -1;
                        }
                    }
                    lcdbutton.coma = sectionKey.coma;
                    lcdbutton.comb = sectionKey.comb;
                    lcdbutton.comcontinuea = sectionKey.comcontinuea;
                    lcdbutton.comcontinueb = sectionKey.comcontinueb;
                    lcdbutton.comnamea = sectionKey.comnamea;
                    lcdbutton.comnameb = sectionKey.comnameb;
                    lcdbutton.comanointerferential = sectionKey.comanointerferential;
                    lcdbutton.combnointerferential = sectionKey.combnointerferential;
                    lcdbutton.comaCyclestime = sectionKey.comaCyclestime;
                    lcdbutton.combCyclestime = sectionKey.combCyclestime;
                    lcdbutton.comatimes = sectionKey.comatimes;
                    lcdbutton.combtimes = sectionKey.combtimes;
                    lcdbutton.xishu = sectionKey.xishu;
                    lcdbutton.tubiaopath = sectionKey.tubiaopath;
                    lcdbutton.tubiaoname = sectionKey.tubiaoname;
                    lcdbutton.enablebackcolor = sectionKey.enablebackcolor;
                    // Applies writelcdbutton's rule to the stored value: an empty colour is
                    // replaced by transparent black and its reference is cleared. A colour that is
                    // set keeps its path and index only under the usual rules.
                    if (sectionKey.backcolor.IsEmpty)
                    {
                        lcdbutton.backcolor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
                        lcdbutton.backcolorpath = "";
                        lcdbutton.backcolorindex = -1;
                    }
                    else
                    {
                        lcdbutton.backcolor = sectionKey.backcolor;
                        if (string.IsNullOrWhiteSpace(sectionKey.backcolorpath))
                        {
                            lcdbutton.backcolorpath = "";
                            lcdbutton.backcolorindex = -1;
                        }
                        else
                        {
                            lcdbutton.backcolorpath = sectionKey.backcolorpath;
                            if (sectionKey.backcolorindex > 0 && sectionKey.backcolorindex < 16)
                            {
                                lcdbutton.backcolorindex = sectionKey.backcolorindex;
                            }
                            else
                            {
                                lcdbutton.backcolorindex = -1;
                            }
                        }
                    }
                    // Parses "1,255,16" back into {1, 255, 16}. Every part must be an integer from
                    // 0 to 255, so "256" or an empty part such as in "1,,2" makes byte.Parse
                    // throw. A blank stored value leaves com as the empty default array.
                    if (!string.IsNullOrWhiteSpace(sectionKey.com))
                    {

                        byte[] com = new byte[sectionKey.com.Split(',').Count()];
                        for(int i=0;i<com.Count();i++)
                        {
                            // The string is split again on every pass; the bytes are the same as
                            // from a single split.
                            com[i] = byte.Parse(sectionKey.com.Split(',')[i]);

                        }
                        lcdbutton.com =com;
                    }
                    lcdbutton.tubiaopathsecond = sectionKey.tubiaopathsecond;
                    lcdbutton.tubiaonamesecond = sectionKey.tubiaonamesecond;
                    return lcdbutton;
                }
            }

        }
        /// <summary>
        /// Deletes lcdbutton&lt;N&gt; by shifting the later buttons down one number and removing
        /// the last. Example with four buttons, deleting "lcdbutton4": the loop does not run and
        /// lcdbutton4 is removed directly. Sets needsavexml first.
        /// </summary>
        public static void deletelcdbutton(string name)
        {
            Form1.needsavexml = true;
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            // The group must already exist, because its Sections are read directly.
            int count = Config.GetSectionGroup(lcdbuttonGroup).Sections.Count;
            int index = int.Parse(name.Substring("lcdbutton".Length).Trim());
            Form1.struct_LCD_button lcdbutton;
            for (int i = index; i < count; i++)
            {
                lcdbutton = readlcdbutton("lcdbutton" + (i + 1).ToString());
                lcdbutton.name = "lcdbutton" + (i+0).ToString();
                writelcdbutton(lcdbutton);
            }

            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdbuttonGroup);
            // Opened after the shift so that the check for the last number sees what the loop
            // wrote.
            System.Configuration.Configuration Config1 = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            //定义section的名字
            classlcdbutton objSection = (classlcdbutton)Config1.GetSectionGroup(lcdbuttonGroup).Sections.Get("lcdbutton"+count.ToString());

            if (objSection != null)
                Config1 = yichu(lcdbuttonGroup, "lcdbutton" + count.ToString());
            Config1.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdbuttonGroup);
        }
        /// <summary>
        /// Removes all LCD buttons and the lcdbuttonGroup declaration through yichu, and sets
        /// needsavexml even when the group does not exist.
        /// </summary>
        public static void deletealllcdbutton()
        {
            Form1.needsavexml = true;
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(lcdbuttonGroup) == null)
            {

            }
            else
            {


                Config = yichu(lcdbuttonGroup, null);
                Config.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(lcdbuttonGroup);
            }
        }
        /// <summary>
        /// Number of LCD button sections, or 0 when lcdbuttonGroup does not exist.
        /// </summary>
        public static int countlcdbutton()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(lcdbuttonGroup) != null)
            {
                return Config.GetSectionGroup(lcdbuttonGroup).Sections.Count;
            }
            return 0;
        }


        /// <summary>
        /// Stores a struct_LCD_button in cachebuttonGroup with the same field handling and section
        /// type as writelcdbutton, but does not set Form1.needsavexml. The LCD and cache groups are
        /// separate, so one name can exist in both with different content.
        /// </summary>
        public static void writecachebutton(Form1.struct_LCD_button lcdbutton)
        {
            #region "write"
            contorl.classlcdbutton models = new contorl.classlcdbutton();

            models.size = lcdbutton.size;
            models.select = lcdbutton.select;
            models.buttonindex = lcdbutton.buttonindex;
            models.image_path_back = lcdbutton.image_path_back;
            models.text_Enter = lcdbutton.text_Enter;


            models.text_Enter_color = lcdbutton.text_Enter_color;

            if (string.IsNullOrWhiteSpace(lcdbutton.text_Enter_color_path))
            {
                models.text_Enter_color_path = "";
                models.text_Enter_color_index = -1;
            }
            else
            {
                models.text_Enter_color_path = lcdbutton.text_Enter_color_path;
                if (lcdbutton.text_Enter_color_index < 16 && lcdbutton.text_Enter_color_index > 0)
                {
                    models.text_Enter_color_index = lcdbutton.text_Enter_color_index;
                }
                else
                {
                    models.text_Enter_color_index = -1;
                }
            }

            models.text_out = lcdbutton.text_out;

            models.text_out_color = lcdbutton.text_out_color;

            if (string.IsNullOrWhiteSpace(lcdbutton.text_Enter_color_path))
            {
                models.text_Enter_color_path = "";
                models.text_Enter_color_index = -1;
            }
            else
            {
                models.text_Enter_color_path = lcdbutton.text_Enter_color_path;
                if (lcdbutton.text_Enter_color_index < 16 && lcdbutton.text_Enter_color_index > 0)
                {
                    models.text_Enter_color_index = lcdbutton.text_Enter_color_index;
                }
                else
                {
                    models.text_Enter_color_index = -1;
                }
            }

            models.text_out = lcdbutton.text_out;

            models.text_out_color = lcdbutton.text_out_color;

            if (string.IsNullOrWhiteSpace(lcdbutton.text_out_color_path))
            {
                models.text_out_color_path = "";
                models.text_out_color_index = -1;
            }
            else
            {
                models.text_out_color_path = lcdbutton.text_out_color_path;
                if (lcdbutton.text_out_color_index < 16 && lcdbutton.text_out_color_index > 0)
                {
                    models.text_out_color_index = lcdbutton.text_out_color_index;
                }
                else
                {
                    models.text_out_color_index = -1;
                }
            }

            models.location = lcdbutton.location;
            models.location_Enter = lcdbutton.location_Enter;
            models.location_out = lcdbutton.location_out;
            models.location_text = lcdbutton.location_text;
            models.percent = lcdbutton.percent;
            models.size_Enter = lcdbutton.size_Enter;
            models.size_out = lcdbutton.size_out;
            models.size_text = lcdbutton.size_text;
            models.text = lcdbutton.text;
            models.label2 = lcdbutton.label2;
            models.label2size = lcdbutton.label2size;
            models.textalign =(int) lcdbutton.textalign;
            models.text_color = lcdbutton.text_color;

            if (string.IsNullOrWhiteSpace(lcdbutton.text_color_path))
            {
                models.text_color_path = "";
                models.text_color_index = -1;
            }
            else
            {
                models.text_color_path = lcdbutton.text_color_path;
                if (lcdbutton.text_color_index < 16 && lcdbutton.text_color_index > 0)
                {
                    models.text_color_index = lcdbutton.text_color_index;
                }
                else
                {
                    models.text_color_index = -1;
                }
            }
            models.text_font = lcdbutton.text_font;
            models.coma = lcdbutton.coma;
            models.comb = lcdbutton.comb;
            models.comcontinuea = lcdbutton.comcontinuea;
            models.comcontinueb = lcdbutton.comcontinueb;
            models.comnamea = lcdbutton.comnamea;
            models.comnameb = lcdbutton.comnameb;
            models.comaCyclestime = lcdbutton.comaCyclestime;
            models.comanointerferential = lcdbutton.comanointerferential;
            models.combCyclestime = lcdbutton.combCyclestime;
            models.combnointerferential = lcdbutton.combnointerferential;
            models.comatimes = lcdbutton.comatimes;
            models.combtimes = lcdbutton.combtimes;
            models.xishu = lcdbutton.xishu;
            models.tubiaopath = lcdbutton.tubiaopath;
            models.tubiaoname = lcdbutton.tubiaoname;
            models.enablebackcolor = lcdbutton.enablebackcolor;
            // An unset colour is turned into transparent black with no path or index; a set colour
            // keeps its path and an index between 1 and 15.
            if (lcdbutton.backcolor.IsEmpty)
            {
                models.backcolor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
                models.backcolorpath = "";
                models.backcolorindex = -1;
            }
            else
            {
                models.backcolor = lcdbutton.backcolor;
                if (string.IsNullOrWhiteSpace(lcdbutton.backcolorpath))
                {
                    models.backcolorpath = "";
                    models.backcolorindex = -1;
                }
                else
                {
                    models.backcolorpath = lcdbutton.backcolorpath;
                    if (lcdbutton.backcolorindex > 0 && lcdbutton.backcolorindex < 16)
                    {
                        models.backcolorindex = lcdbutton.backcolorindex;
                    }
                    else
                    {
                        models.backcolorindex = -1;
                    }
                }
            }
            // Flattens the byte array into comma-separated decimals, for example {3, 40} becomes
            // "3,40", so that readcachebutton can split it back apart.
            if (lcdbutton.com != null && lcdbutton.com.Count() > 0)
            {
                string ss = "";
                for (int i = 0; i < lcdbutton.com.Count() - 1; i++)
                {
                    ss += lcdbutton.com[i].ToString() + ",";
                }
                ss += lcdbutton.com[lcdbutton.com.Count() - 1].ToString();
                models.com = ss;
            }
            else
            {
                models.com = "";
            }
            models.tubiaopathsecond = lcdbutton.tubiaopathsecond;
            models.tubiaonamesecond = lcdbutton.tubiaonamesecond;
            #endregion

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            // The cache group is created the first time something is written to it.
            if (Config.GetSectionGroup(cachebuttonGroup) == null)
            {
                Config.SectionGroups.Add(cachebuttonGroup, new System.Configuration.ConfigurationSectionGroup());
            }

            //定义section的名字
            classlcdbutton objSection = (classlcdbutton)Config.GetSectionGroup(cachebuttonGroup).Sections.Get(lcdbutton.name);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
            {
                xieru(objSection, models);
            }
            else
                Config.GetSectionGroup(cachebuttonGroup).Sections.Add(lcdbutton.name, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(cachebuttonGroup);
        }
        /// <summary>
        /// Counterpart of readlcdbutton for cachebuttonGroup, with the same defaults when the group
        /// or section is missing. Here enablebackcolor is copied after the colour block, which does
        /// not change the result.
        /// </summary>
        public static Form1.struct_LCD_button readcachebutton(string name)
        {
            Form1.struct_LCD_button lcdbutton;
            lcdbutton.name = "";
            lcdbutton.select = false;
            lcdbutton.size = new System.Drawing.Size(0, 0);
            lcdbutton.image_path_back = "";
            lcdbutton.text_Enter = "";
            lcdbutton.text_Enter_color = System.Drawing.Color.Black;
            lcdbutton.text_Enter_color_path = "";
            lcdbutton.text_Enter_color_index = -1;
            lcdbutton.text_out = "";
            lcdbutton.text_out_color = System.Drawing.Color.Black;
            lcdbutton.text_out_color_path = "";
            lcdbutton.text_out_color_index = -1;
            lcdbutton.location = new System.Drawing.Point(0, 0);
            lcdbutton.location_Enter = new System.Drawing.Point(0, 0);
            lcdbutton.location_out = new System.Drawing.Point(0, 0);
            lcdbutton.location_text = new System.Drawing.Point(0, 0);
            lcdbutton.percent = false;
            lcdbutton.size_Enter = new System.Drawing.Size(0, 0);
            lcdbutton.size_out = new System.Drawing.Size(0, 0);
            lcdbutton.size_text = new System.Drawing.Size(0, 0);
            lcdbutton.text = "";
            lcdbutton.label2 = "";
            lcdbutton.label2size = 0;
            lcdbutton.text_font = null;
            lcdbutton.text_color = System.Drawing.Color.Black;
            lcdbutton.text_color_path = "";
            lcdbutton.text_color_index = -1;
            lcdbutton.coma = "";
            lcdbutton.comb = "";
            lcdbutton.comcontinuea = false;
            lcdbutton.comcontinueb = false;
            lcdbutton.comnamea = "";
            lcdbutton.comnameb = "";
            lcdbutton.comanointerferential = false;
            lcdbutton.combnointerferential = false;
            lcdbutton.comaCyclestime = 0;
            lcdbutton.combCyclestime = 0;
            lcdbutton.comatimes = 1;
            lcdbutton.combtimes = 1;
            lcdbutton.xishu = 0.6f;
            lcdbutton.tubiaopath = "";
            lcdbutton.tubiaoname = "";
            lcdbutton.backcolor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            lcdbutton.enablebackcolor = true;
            lcdbutton.backcolorpath = "";
            lcdbutton.backcolorindex = -1;
            lcdbutton.buttonindex = 0;
            lcdbutton.com = new byte[0];
            lcdbutton.textalign = Form1.LCD_button_textalign.inbottom;
            lcdbutton.tubiaopathsecond = "";
            lcdbutton.tubiaonamesecond = "";
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSectionGroup(cachebuttonGroup) == null)
            {
                return lcdbutton;
            }
            else
            {
                classlcdbutton sectionKey = (classlcdbutton)Config.GetSectionGroup(cachebuttonGroup).Sections.Get(name);
                if (sectionKey == null)
                {

                    return lcdbutton;
                }
                else
                {
                    lcdbutton.name = name;
                    lcdbutton.select = sectionKey.select;
                    lcdbutton.buttonindex = sectionKey.buttonindex;
                    lcdbutton.size = sectionKey.size;
                    lcdbutton.image_path_back = sectionKey.image_path_back;
                    lcdbutton.text_Enter = sectionKey.text_Enter;
                    lcdbutton.text_Enter_color = sectionKey.text_Enter_color;
                    if (string.IsNullOrWhiteSpace(sectionKey.text_Enter_color_path))
                    {
                        lcdbutton.text_Enter_color_path = "";
                        lcdbutton.text_Enter_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_Enter_color_path = sectionKey.text_Enter_color_path;
                        if (sectionKey.text_Enter_color_index < 16 && sectionKey.text_Enter_color_index > 0)
                        {
                            lcdbutton.text_Enter_color_index = sectionKey.text_Enter_color_index;
                        }
                        else
                        {
                            lcdbutton.text_Enter_color_index = -1;
                        }
                    }

                    lcdbutton.text_out = sectionKey.text_out;
                    lcdbutton.text_out_color = sectionKey.text_out_color;
                    if (string.IsNullOrWhiteSpace(sectionKey.text_out_color_path))
                    {
                        lcdbutton.text_out_color_path = "";
                        lcdbutton.text_out_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_out_color_path = sectionKey.text_out_color_path;
                        if (sectionKey.text_out_color_index < 16 && sectionKey.text_out_color_index > 0)
                        {
                            lcdbutton.text_out_color_index = sectionKey.text_out_color_index;
                        }
                        else
                        {
                            lcdbutton.text_out_color_index = -1;
                        }
                    }

                    lcdbutton.location = sectionKey.location;
                    lcdbutton.location_Enter = sectionKey.location_Enter;
                    lcdbutton.location_out = sectionKey.location_out;
                    lcdbutton.location_text = sectionKey.location_text;
                    lcdbutton.percent = sectionKey.percent;
                    lcdbutton.size_Enter = sectionKey.size_Enter;
                    lcdbutton.size_out = sectionKey.size_out;
                    lcdbutton.size_text = sectionKey.size_text;
                    lcdbutton.text = sectionKey.text;
                    lcdbutton.label2 = sectionKey.label2;
                    lcdbutton.label2size = sectionKey.label2size;
                    lcdbutton.textalign =(Form1.LCD_button_textalign) sectionKey.textalign;
                    lcdbutton.text_font = sectionKey.text_font;
                    lcdbutton.text_color = sectionKey.text_color;
                    if (string.IsNullOrWhiteSpace(sectionKey.text_color_path))
                    {
                        lcdbutton.text_color_path = "";
                        lcdbutton.text_color_index = -1;
                    }
                    else
                    {
                        lcdbutton.text_color_path = sectionKey.text_color_path;
                        if (sectionKey.text_color_index < 16 && sectionKey.text_color_index > 0)
                        {
                            lcdbutton.text_color_index = sectionKey.text_color_index;
                        }
                        else
                        {
                            lcdbutton.text_color_index = -1;
                        }
                    }
                    lcdbutton.coma = sectionKey.coma;
                    lcdbutton.comb = sectionKey.comb;
                    lcdbutton.comcontinuea = sectionKey.comcontinuea;
                    lcdbutton.comcontinueb = sectionKey.comcontinueb;
                    lcdbutton.comnamea = sectionKey.comnamea;
                    lcdbutton.comnameb = sectionKey.comnameb;
                    lcdbutton.comanointerferential = sectionKey.comanointerferential;
                    lcdbutton.combnointerferential = sectionKey.combnointerferential;
                    lcdbutton.comaCyclestime = sectionKey.comaCyclestime;
                    lcdbutton.combCyclestime = sectionKey.combCyclestime;
                    lcdbutton.comatimes = sectionKey.comatimes;
                    lcdbutton.combtimes = sectionKey.combtimes;
                    lcdbutton.xishu = sectionKey.xishu;
                    lcdbutton.tubiaopath = sectionKey.tubiaopath;
                    lcdbutton.tubiaoname = sectionKey.tubiaoname;
                    if (sectionKey.backcolor.IsEmpty)
                    {
                        lcdbutton.backcolor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
                        lcdbutton.backcolorpath = "";
                        lcdbutton.backcolorindex = -1;
                    }
                    else
                    {
                        lcdbutton.backcolor = sectionKey.backcolor;
                        if (string.IsNullOrWhiteSpace(sectionKey.backcolorpath))
                        {
                            lcdbutton.backcolorpath = "";
                            lcdbutton.backcolorindex = -1;
                        }
                        else
                        {
                            lcdbutton.backcolorpath = sectionKey.backcolorpath;
                            if (sectionKey.backcolorindex > 0 && sectionKey.backcolorindex < 16)
                            {
                                lcdbutton.backcolorindex = sectionKey.backcolorindex;
                            }
                            else
                            {
                                lcdbutton.backcolorindex = -1;
                            }
                        }
                    }
                    lcdbutton.enablebackcolor = sectionKey.enablebackcolor;
                    // Splits the comma list back into bytes; "3,40" gives {3, 40}. Parts that are
                    // not numbers from 0 to 255 make byte.Parse throw.
                    if (!string.IsNullOrWhiteSpace(sectionKey.com))
                    {

                        byte[] com = new byte[sectionKey.com.Split(',').Count()];
                        for (int i = 0; i < com.Count(); i++)
                        {
                            com[i] = byte.Parse(sectionKey.com.Split(',')[i]);

                        }
                        lcdbutton.com = com;
                    }
                    lcdbutton.tubiaopathsecond = sectionKey.tubiaopathsecond;
                    lcdbutton.tubiaonamesecond = sectionKey.tubiaonamesecond;
                    return lcdbutton;
                }
            }

        }
        /// <summary>
        /// Uses the same renumbering as the other deletes over cachebutton1 up to
        /// cachebutton&lt;count&gt;, reading with readcachebutton and writing with
        /// writecachebutton. Example with three entries, deleting "cachebutton2": 3 becomes 2, then
        /// cachebutton3 is removed.
        /// </summary>
        public static void deletecachebutton(string name)
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            int count = Config.GetSectionGroup(cachebuttonGroup).Sections.Count;
            // "cachebutton5" gives 5. The prefix has eleven characters, and they are skipped
            // without being checked.
            int index = int.Parse(name.Substring("cachebutton".Length).Trim());
            Form1.struct_LCD_button lcdbutton;
            for (int i = index; i < count; i++)
            {
                lcdbutton = readcachebutton("cachebutton" + (i + 1).ToString());
                lcdbutton.name = "cachebutton" + (i + 0).ToString();
                writecachebutton(lcdbutton);
            }

            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(cachebuttonGroup);
            System.Configuration.Configuration Config1 = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            //定义section的名字
            classlcdbutton objSection = (classlcdbutton)Config1.GetSectionGroup(cachebuttonGroup).Sections.Get("cachebutton" + count.ToString());

            if (objSection != null)
                Config1 = yichu(cachebuttonGroup, "cachebutton" + count.ToString());
            Config1.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(cachebuttonGroup);
        }
        /// <summary>
        /// Removes every cached button and the cachebuttonGroup declaration. Nothing happens when
        /// the group does not exist.
        /// </summary>
        public static void deleteallcachebutton()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(cachebuttonGroup) == null)
            {

            }
            else
            {


                Config = yichu(cachebuttonGroup, null);
                Config.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(cachebuttonGroup);
            }
        }
        /// <summary>
        /// Number of cached button sections, or 0 when cachebuttonGroup does not exist.
        /// </summary>
        public static int countcachebutton()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(cachebuttonGroup) != null)
            {
                return Config.GetSectionGroup(cachebuttonGroup).Sections.Count;
            }
            return 0;
        }

        /// <summary>
        /// Stores one path in the lcdbackimage section outside any group. With no group, the
        /// section lives directly under the configuration root and is reached through
        /// Config.Sections.
        /// </summary>
        public static void writelcdback(string backpath)
        {
            Form1.needsavexml = true;    
            contorl.classlcdbackimage models = new contorl.classlcdbackimage();
            models.backpath = backpath;

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            //定义section的名字
            classlcdbackimage objSection = (classlcdbackimage)Config.Sections.Get(lcdbackimage);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.Sections.Add(lcdbackimage, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdbackimage);
        }
        /// <summary>
        /// Returns the stored path, or an empty string when the lcdbackimage section is missing.
        /// </summary>
        public static string readlcdback()
        {
            string bcldz = "";

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSection(lcdbackimage) == null)
            {
                return bcldz;
            }
            else
            {
                classlcdbackimage sectionKey = (classlcdbackimage)Config.GetSection(lcdbackimage);
                if (sectionKey == null)
                {

                    return bcldz;
                }
                else
                {
                    return sectionKey.backpath;
                }
            }
        }
        /// <summary>
        /// Passes a null group, so yichu works on the top-level configSections and the root's child
        /// elements. Only the declaration and the element named lcdbackimage are removed, and the
        /// check for an empty group is skipped.
        /// </summary>
        public static void deletelcdback()
        {
            Form1.needsavexml = true; 
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            //定义section的名字
            classlcdbackimage objSection = (classlcdbackimage)Config.Sections.Get(lcdbackimage);

            if (objSection != null)
                Config = yichu(null, lcdbackimage);
            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdbackimage);
        }


        /// <summary>
        /// Returns the stored display size, or 272 by 480 when the lcdsize section is missing.
        /// </summary>
        public static System.Drawing.Size readlcdsize()
        {
            System.Drawing.Size siz = new System.Drawing.Size(272, 480);

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSection(lcdsize) == null)
            {
                return siz;
            }
            else
            {
                classlcdsize sectionKey = (classlcdsize)Config.GetSection(lcdsize);
                if (sectionKey == null)
                {

                    return siz;
                }
                else
                {
                    return sectionKey.size;
                }
            }
        }
        /// <summary>
        /// Writes the size into the lcdsize section outside any group, updating it when it exists
        /// and adding it otherwise, and sets needsavexml.
        /// </summary>
        public static void writelcdsize(System.Drawing.Size size)
        {
            Form1.needsavexml = true; 
            contorl.classlcdsize models = new contorl.classlcdsize();
            models.size = size;

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            //定义section的名字
            classlcdsize objSection = (classlcdsize)Config.Sections.Get(lcdsize);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.Sections.Add(lcdsize, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdsize);
        }


        /// <summary>
        /// Stores the border colour with the same rule as the other colours: a blank bcl.name is
        /// stored as "" with index -1, and otherwise bcl.index is kept only between 1 and 15.
        /// </summary>
        public static void writelcdbordercolor(LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct bcl)
        {
            Form1.needsavexml = true; 
            contorl.classlcdbordercolor models = new contorl.classlcdbordercolor();
            models.bordercolor = bcl.color;
            if(string.IsNullOrWhiteSpace(bcl.name))
            {
                models.bordercolorpath = "";
                models.bordercolorindex = -1;
            }
            else
            {
                models.bordercolorpath = bcl.name;
                if (bcl.index < 16 && bcl.index > 0)
                    models.bordercolorindex = bcl.index;
                else
                    models.bordercolorindex = -1;
            }
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            //定义section的名字
            classlcdbordercolor objSection = (classlcdbordercolor)Config.Sections.Get(lcdbordercolor);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.Sections.Add(lcdbordercolor, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdbordercolor);
        }
        /// <summary>
        /// Returns the stored border colour. When the section is missing, it returns transparent
        /// black with an empty name and index -1. The stored name and index go through the same
        /// clean-up as when writing.
        /// </summary>
        public static LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct readlcdbordercolor()
        {
            LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct bcl;
            bcl.color = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            bcl.name = "";
            bcl.index = -1;
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSection(lcdbordercolor) == null)
            {
                return bcl;
            }
            else
            {
                classlcdbordercolor sectionKey = (classlcdbordercolor)Config.GetSection(lcdbordercolor);
                if (sectionKey == null)
                {

                    return bcl;
                }
                else
                {
                    bcl.color = sectionKey.bordercolor;
                    if (string.IsNullOrWhiteSpace(sectionKey.bordercolorpath))
                    {
                        bcl.name = "";
                        bcl.index = -1;
                    }
                    else
                    {
                        bcl.name = sectionKey.bordercolorpath;
                        if (sectionKey.bordercolorindex > 0 && sectionKey.bordercolorindex < 16)
                        {
                            bcl.index = sectionKey.bordercolorindex;
                        }
                        else
                        {
                            bcl.index = -1;
                        }
                    }
                    return bcl;
                }
            }
        }


        /// <summary>
        /// Stores only the colour value, with no path or index, in the lcdbackcolor section outside
        /// any group, and sets needsavexml.
        /// </summary>
        public static void writelcdbackcolor(System.Drawing.Color bcl)
        {
            Form1.needsavexml = true; 
            contorl.classlcdbackcolor models = new contorl.classlcdbackcolor();
            models.backcolor = bcl;

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            //定义section的名字
            classlcdbackcolor objSection = (classlcdbackcolor)Config.Sections.Get(lcdbackcolor);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.Sections.Add(lcdbackcolor, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(lcdbackcolor);
        }
        /// <summary>
        /// When nothing is stored, the default is grey 127, 127, 127 with alpha 100 out of 255, so
        /// it is partly transparent.
        /// </summary>
        public static System.Drawing.Color readlcdbackcolor()
        {
            System.Drawing.Color bcl = System.Drawing.Color.FromArgb(100, 127, 127, 127);

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSection(lcdbackcolor) == null)
            {
                return bcl;
            }
            else
            {
                classlcdbackcolor sectionKey = (classlcdbackcolor)Config.GetSection(lcdbackcolor);
                if (sectionKey == null)
                {

                    return bcl;
                }
                else
                {
                    return sectionKey.backcolor;
                }
            }
        }

        /// <summary>
        /// Stores the language number as given, with no range check, and does not set needsavexml.
        /// </summary>
        public static void writelanguage(int lg)
        {
            contorl.classlanguage models = new contorl.classlanguage();
            models.language = lg;

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            //定义section的名字
            classlanguage objSection = (classlanguage)Config.Sections.Get(language);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.Sections.Add(language, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(language);
        }
        /// <summary>
        /// Starts from the machine's installed UI culture: "zh-CN" gives 1, "zh-TW" gives 2 and any
        /// other culture, such as "zh-HK" or "en-US", gives 0. A stored value takes the place of
        /// this guess and is returned without any range check.
        /// </summary>
        public static int readlanguage()
        {
            int lg;
            if (System.Globalization.CultureInfo.InstalledUICulture.Name == "zh-CN")
                lg = 1;
            else if (System.Globalization.CultureInfo.InstalledUICulture.Name == "zh-TW")
                lg = 2;
            else lg = 0;
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSection(language) == null)
            {
                return lg;
            }
            else
            {
                classlanguage sectionKey = (classlanguage)Config.GetSection(language);
                if (sectionKey == null)
                {

                    return lg;
                }
                else
                {
                    return sectionKey.language;
                }
            }
        }
        /// <summary>
        /// Returns the pixel size of the image file behind a pictime or picbutton entry, measured
        /// from the file itself rather than taken from the stored size. It returns (0, 0) when the
        /// kind of entry cannot be told or when the group or section is missing.
        /// </summary>
        public static System.Drawing.Size imagewandhpicbutton(string name)
        {
            System.Drawing.Size siz = new System.Drawing.Size(0, 0);

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            // Removes the prefixes to get the suffix, then removes the suffix from name to keep
            // only the prefix. "pictime3" gives the suffix "3" and then "pictime"; "picbutton12"
            // gives "12" and then "picbutton". A bare prefix leaves an empty suffix, and
            // String.Replace throws on an empty value to replace.
            if (name.Replace(name.Replace("picbutton", "").Replace("pictime", ""), "") == "pictime")
            {


                if (Config.GetSectionGroup(pictimeGroup) != null)
                {
                    classpictime sectionKey = (classpictime)Config.GetSectionGroup(pictimeGroup).Sections.Get(name);
                    if (sectionKey == null)
                    {

                        return siz;
                    }
                    else
                    {
                        FileStream fs;
                        // Opens the stored image path. FileMode.Open throws when that file does
                        // not exist. The Bitmap is built from the stream, the stream is closed,
                        // and the bitmap's Size is returned.
                        fs = new FileStream(sectionKey.image, FileMode.Open);
                        Bitmap fromFile;
                        fromFile = new Bitmap(fs);
                        fs.Close();
                        return fromFile.Size;
                    }
                }
                else return siz;
            }
            else if (name.Replace(name.Replace("picbutton", "").Replace("pictime", ""), "") == "picbutton")
            {
                if (Config.GetSectionGroup(picbuttonGroup) != null)
                {
                    classpicbutton sectionKey = (classpicbutton)Config.GetSectionGroup(picbuttonGroup).Sections.Get(name);
                    if (sectionKey == null)
                    {

                        return siz;
                    }
                    else
                    {
                        FileStream fs;
                        fs = new FileStream(sectionKey.image, FileMode.Open);
                        Bitmap fromFile;
                        fromFile = new Bitmap(fs);
                        fs.Close();
                        return fromFile.Size;
                    }
                }
                else return siz;
            }
            else return siz;

        }


        /// <summary>
        /// Stores value1 under the command called name in commandGroup, creating the group or the
        /// section when needed. Command names are free keys and are not numbered like the picture
        /// and LCD entries.
        /// </summary>
        public static void writecommand(string name, string value1)
        {
            contorl.classcommand models = new contorl.classcommand();

            models.commvalue = value1;

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);


            if (Config.GetSectionGroup(commandGroup) == null)
            {
                Config.SectionGroups.Add(commandGroup, new System.Configuration.ConfigurationSectionGroup());
            }

            //定义section的名字
            classcommand objSection = (classcommand)Config.GetSectionGroup(commandGroup).Sections.Get(name);
            //如果指定的byan存在，就地更新，否则创建

            if (objSection != null)
                xieru(objSection, models);
            else
                Config.GetSectionGroup(commandGroup).Sections.Add(name, (ConfigurationSection)models);


            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(commandGroup);
        }


        /// <summary>
        /// Returns the stored string for the command called name, or an empty string when the group
        /// or the command is missing.
        /// </summary>
        public static string readcommand(string name)
        {
            string value1 = "";
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSectionGroup(commandGroup) == null)
            {
                return value1;
            }
            else
            {
                classcommand sectionKey = (classcommand)Config.GetSectionGroup(commandGroup).Sections.Get(name);
                if (sectionKey == null)
                {

                    return value1;
                }
                else
                {
                    value1 = sectionKey.commvalue;
                    return value1;
                }
            }
        }


        /// <summary>
        /// Removes one command by name without renumbering, unlike the picture and LCD deletes.
        /// When the group is missing, it is added to the Config in memory first, so GetSectionGroup
        /// does not return null, and that Config is the one saved below.
        /// </summary>
        public static void deletecommand(string name)
        {

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSectionGroup(commandGroup) == null)
            {
                Config.SectionGroups.Add(commandGroup, new System.Configuration.ConfigurationSectionGroup());
            }

            //定义section的名字
            classcommand objSection = (classcommand)Config.GetSectionGroup(commandGroup).Sections.Get(name);

            if (objSection != null)
                Config = yichu(commandGroup, name);
            Config.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection(commandGroup);
        }

        /// <summary>
        /// Maps a position to a command name. With commands "a" and "b" stored in that order, 0
        /// gives "a" and 1 gives "b". It returns "" when the group is missing or GetKey gives null.
        /// Together with countcommand, a caller can walk the positions from 0 to count - 1.
        /// </summary>
        public static string indextonamecommand(int i)
        {
            string value1 = "";

            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);

            if (Config.GetSectionGroup(commandGroup) == null)
            {
                return value1;
            }
            else
            {
                value1 = Config.GetSectionGroup(commandGroup).Sections.GetKey(i);


                if (value1 == null)
                {

                    return "";
                }
                else
                {

                    return value1;
                }
            }
        }

        /// <summary>
        /// Number of stored commands, or 0 when commandGroup does not exist.
        /// </summary>
        public static int countcommand()
        {
            System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(Form1.datapath + "\\" + configurename);
            if (Config.GetSectionGroup(commandGroup) != null)
            {
                return Config.GetSectionGroup(commandGroup).Sections.Count;
            }
            return 0;
        }



    }

}
