/*
 * Keeps an in-memory table of named commands and turns a command name plus a target and operand
 * into a hex command string, or parses such a string back into decimal address and operand text.
 * The command class owns the static DataTable, and Initialization must run before any other member
 * because it creates the columns and the built-in rows. creatcommand looks up the row by name and
 * dispatches on its class column to twobytecommon, Color_Temperature or addcommon. Each of those
 * reads the same row again and exposes its result through comm. returncommand dispatches the same
 * way to the ...explain classes, which parse strings in the layout their encoder counterparts
 * produce, while user-defined rows are mirrored through contorl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using LCDpingbianji;

namespace CalriNia
{
    class command
    {
        /// <summary>
        /// Shared by every class in this file; each lookup filters it by name through namefilter,
        /// so row order is never relied on.
        /// </summary>
        public static DataTable commandtable = new DataTable();
        /// <summary>
        /// Calling this twice fails, because adding a column name that already exists throws. When
        /// targetbool is true, the row's target is ORed into bit 0 of the computed address byte.
        /// operbool true means the caller's operand is sent; false means the row's own oper is
        /// sent.
        /// </summary>
        public static void Initialization()
        {
            //0 short address 1 group 2 broadcast
            commandtable.Columns.Add("name", System.Type.GetType("System.String")); 
            commandtable.Columns.Add("class", System.Type.GetType("System.String"));
            commandtable.Columns.Add("targetbool", System.Type.GetType("System.Boolean"));
            commandtable.Columns.Add("target", System.Type.GetType("System.Int16"));
            commandtable.Columns.Add("operbool", System.Type.GetType("System.Boolean"));
            commandtable.Columns.Add("oper", System.Type.GetType("System.String"));
            // Because of this constraint, adding a row whose name is already present throws
            // ConstraintException.
            commandtable.Columns["name"].Unique = true;//设置name列不能重复
            // Power Level is the only row with target 0, so its address byte keeps bit 0 clear.
            // Rows with operbool false, such as Turn Off, always send their own oper as the second
            // byte.
            addcommand("Power Level", "twobytecommon", true, 0, true, "00"); //功率调整不用改变
            addcommand("Turn Off", "twobytecommon", true, 1, false, "00");
            addcommand("Up with Fade", "twobytecommon", true, 1, false, "01");
            addcommand("Down with Fade", "twobytecommon", true, 1, false, "02");
            addcommand("Step Up", "twobytecommon", true, 1, false, "03");
            addcommand("Step Down", "twobytecommon", true, 1, false, "04");
            addcommand("Recall Max Level", "twobytecommon", true, 1, false, "05");
            addcommand("Recall Min Level", "twobytecommon", true, 1, false, "06");
            addcommand("Step Down and Off", "twobytecommon", true, 1, false, "07");
            addcommand("On and Step Up", "twobytecommon", true, 1, false, "08");
            addcommand("Scene", "twobytecommon", true, 1, true, "10");
            // The class value comes out as Color_Temperature, which is the exact text the switches
            // in creatcommand and returncommand match on.
            addcommand("Color Temperature", "Color Temperature".Trim().Replace(' ', '_'), true, 1, true, "00");
            addcommand("Cool Down", "twobytecommon", true, 1, false, "0E");
            addcommand("Warm Up", "twobytecommon", true, 1, false, "0F");
        }
        /// <summary>
        /// Builds a DataTable.Select expression in which each single quote is doubled so it stays
        /// inside the literal, and null is treated as an empty name. Example: Tom's gives
        /// name='Tom''s'.
        /// </summary>
        public static string namefilter(string name) //按名称查询的条件
        {
            return "name='" + (name == null ? "" : name.Replace("'", "''")) + "'";
        }
        /// <summary>
        /// Adds a built-in row without persisting it; the byte target is widened into the Int16
        /// column.
        /// </summary>
        public static void addcommand(string name, string classname, bool targetbool, byte target, bool operbool, string oper)
        {
            DataRow newrow=commandtable.NewRow();
            newrow["name"] = name;
            newrow["class"] = classname;
            newrow["targetbool"] = targetbool;
            newrow["target"] = target;
            newrow["operbool"] = operbool;
            newrow["oper"] = oper;
            commandtable.Rows.Add(newrow);
        }
        /// <summary>
        /// Adds a user-defined command whose whole encoded string is oper, with no address or
        /// operand. The row is added before contorl.writecommand, so a duplicate name throws from
        /// the table and nothing is written.
        /// </summary>
        public static void addcommand(string name, string oper)
        {
            DataRow newrow = commandtable.NewRow();
            newrow["name"] = name;
            newrow["class"] = "addcommon";
            newrow["targetbool"] = false;
            newrow["target"] = 0;
            newrow["operbool"] = false;
            newrow["oper"] = oper;
            commandtable.Rows.Add(newrow);
            contorl.writecommand(name, oper);
        }
        /// <summary>
        /// Asks contorl rather than commandtable, and treats an empty string from readcommand as
        /// meaning the name is absent.
        /// </summary>
        public static Boolean isexistcommand(string name)
        {
            if (contorl.readcommand(name) == "")
            {
                return false;
            }
            else return true;
        }
        /// <summary>
        /// Removes the table row only when exactly one matches; with zero or several matches it
        /// shows an error instead.
        /// </summary>
        public static void deletecommand(string name)
        {
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = commandtable.Select(namefilter(name));
            if (rows.Count() == 1)//如果选择到的数目为1
            {
                commandtable.Rows.Remove(rows[0]);//在Dataset中删除该行
            }
            else//报错      一般都是存在多个指令 说明指令出错
            {
                string temp = "";
                switch (Form1.cureentlanguage)
                {
                    case 1: ; temp = "存在同名指令表"; break; //简体
                    case 2: temp = "存在同名指令表"; break;//繁体
                    case 0: temp = "Instruction sheets has the same name"; break; //英文  
                    default: temp = "Instruction sheets has the same name"; break;
                }
                selfmessagebox framesend=new selfmessagebox(temp + Form1.errorstr + "3");
                framesend.ShowDialog();
                framesend.Dispose();
            }
            // Called whether or not a table row was removed above.
            contorl.deletecommand(name);
        }

        /// <summary>
        /// Same row shape as the two-argument addcommand, but without the contorl.writecommand
        /// call, so it only changes the in-memory table.
        /// </summary>
        public static void refresshcommand(string name, string oper) //刷新指定指令表
        {
            DataRow newrow = commandtable.NewRow();
            newrow["name"] = name;
            newrow["class"] = "addcommon";
            newrow["targetbool"] = false;
            newrow["target"] = 0;
            newrow["operbool"] = false;
            newrow["oper"] = oper;
            commandtable.Rows.Add(newrow);
        }
        /// <summary>
        /// Returns the encoded command string. After showing a message, it returns an empty string
        /// when the name matches zero rows or more than one. An unknown class also gives an empty
        /// string, with no message. targettype is 0 short, 1 group, 2 broadcast; addcommon ignores
        /// target and oper.
        /// </summary>
        public static string creatcommand(int targettype,byte target,string oper,string name)
        {
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = commandtable.Select(namefilter(name));
            if (rows.Count() > 1)//如果选择到的数目大于1
            {
                string temp = "";
                switch (Form1.cureentlanguage)
                {
                    case 1: ; temp = "存在重复命令，请检查。"; break; //简体
                    case 2: temp = "存在重複命令，請檢查。"; break;//繁体
                    case 0: temp = "Repeat orders, please check"; break; //英文  
                    default: temp = "Repeat orders, please check"; break;
                }
                // The trailing number identifies this check in the message, and each error site in
                // this file uses a different one.
                selfmessagebox frameselects = new selfmessagebox(temp + Form1.errorstr + "4)");
                frameselects.ShowDialog();
                frameselects.Dispose();
                return ("");
            }
            else if (rows.Count() <1)//如果选择到的数目小于1 报错
            {
                string temp = "";
                switch (Form1.cureentlanguage)
                {
                    case 1: ; temp = "命令不存在。"; break; //简体
                    case 2: temp = "命令不存在。"; break;//繁体
                    case 0: temp = "Command does not exist."; break; //英文  
                    default: temp = "Command does not exist."; break;
                }
                selfmessagebox frameselects = new selfmessagebox(temp + Form1.errorstr + "5)");
                frameselects.ShowDialog();
                frameselects.Dispose();
                return ("");//返回空值
            }
            else
            {
                // The class column, not the name, picks the encoder. Each encoder reruns the same
                // Select and reads rows[0], relying on the single-match check made here.
                switch (rows[0]["class"].ToString())
                {
                    case "twobytecommon": twobytecommon frametwo = new twobytecommon(targettype, target, oper,name); return (frametwo.comm());
                    case "Color_Temperature": Color_Temperature framecolor = new Color_Temperature(targettype, target, oper,name); return (framecolor.comm());
                    case "addcommon": addcommon frameadd = new addcommon(name); return (frameadd.comm());
                    default: return "";
                }
            }
        }
        /// <summary>
        /// Inverse of creatcommand: targetandoper is a string in the layout an encoder produced.
        /// The decoder's result is decimal digits. addcommon rows always give an empty string,
        /// since they carry no address or operand to recover.
        /// </summary>
        public static string returncommand(string name,string targetandoper)
        {
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = commandtable.Select(namefilter(name));
            if (rows.Count() > 1)//如果选择到的数目大于1
            {
                string temp = "";
                switch (Form1.cureentlanguage)
                {
                    case 1: ; temp = "存在重复命令，请检查。"; break; //简体
                    case 2: temp = "存在重複命令，請檢查。"; break;//繁体
                    case 0: temp = "Repeat orders, please check"; break; //英文  
                    default: temp = "Repeat orders, please check"; break;
                }
                selfmessagebox frameselects = new selfmessagebox(temp + Form1.errorstr + "6)");
                frameselects.ShowDialog();
                frameselects.Dispose();
                return ("");
            }
            else if (rows.Count() < 1)//如果选择到的数目小于1 报错
            {
                string temp = "";
                switch (Form1.cureentlanguage)
                {
                    case 1: ; temp = "命令不存在。"; break; //简体
                    case 2: temp = "命令不存在。"; break;//繁体
                    case 0: temp = "Command does not exist."; break; //英文  
                    default: temp = "Command does not exist."; break;
                }
                selfmessagebox frameselects = new selfmessagebox(temp + Form1.errorstr + "7)");
                frameselects.ShowDialog();
                frameselects.Dispose();
                return ("");//返回空值
            }
            else
            {
                switch (rows[0]["class"].ToString())
                {
                    case "twobytecommon": twobytecommonexplain frametwo = new twobytecommonexplain(name,targetandoper); return (frametwo.comm());
                    case "Color_Temperature": Color_Temperatureexplain framecolor = new Color_Temperatureexplain(name,targetandoper); return (framecolor.comm());
                    case "addcommon": return "";
                    default: return "";
                }
            }
        }
    }
    /// <summary>
    /// Builds a two-byte command as hex characters, address byte then value byte. Example: Recall
    /// Max Level with targettype 0 and target 5 gives address (5&lt;&lt;1 &amp; 0x7F) | 1 = 0x0B.
    /// The value 05 comes from the row, so comm returns 0B05.
    /// </summary>
    class twobytecommon
    {
        //变量声明
        private string value;
        /// <summary>
        /// Stays 0 when targetbool is true but targettype is not 0, 1 or 2, because the switch has
        /// no default.
        /// </summary>
        byte address = 0;//目标地址
        //构造函数
        public twobytecommon(int targettype, byte target, string oper,string name)
        {
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = command.commandtable.Select(command.namefilter(name));
            if ((bool)rows[0]["targetbool"] == true)
            {
                switch (targettype)
                {
                    //0 short address 1 group 2 broadcast
                    case 0: address = (byte)(target << 1 & 0x7F | byte.Parse(rows[0]["target"].ToString())); break;
                    // Group form sets bit 7 and puts the target in bits 1–6. Target 3 with row
                    // target 1 gives 0x06 | 0x80 | 1 = 0x87. twobytecommonexplain reads this form
                    // back only when bits 5–6 are clear, that is, for targets 0–15.
                    case 1: address = (byte)(target << 1 | 0x80 | byte.Parse(rows[0]["target"].ToString())); break;
                    // Broadcast ignores target: 0xFE | 1 gives 0xFF, while row target 0 leaves
                    // 0xFE.
                    case 2: address = (byte)(0xFE | byte.Parse(rows[0]["target"].ToString())); break;
                }
            }
            else
            {
                address = (byte)rows[0]["target"];
            }
            if ((bool)rows[0]["operbool"] == true)
            {
                // The operand is read as hex and must fit a byte, so "a" becomes 0A; a value over
                // FF or non-hex text throws.
                value = byte.Parse(oper, System.Globalization.NumberStyles.HexNumber).ToString("X2");
            }
            else
            {
                // The caller's oper is only range-checked as a decimal number here; what gets sent
                // is the row's fixed oper. Above 255 the message is shown and value stays null, so
                // comm returns an empty string; non-numeric text throws.
                if (int.Parse(oper) > 255)
                {
                    string temp = "";
                    switch (Form1.cureentlanguage)
                    {
                        case 1: ; temp = "该值不能大于255"; break; //简体
                        case 2: temp = "該值不能大於255。"; break;//繁体
                        case 0: temp = "This value is not greater than 255."; break; //英文  
                        default: temp = "This value is not greater than 255."; break;
                    }
                    selfmessagebox frametemp = new selfmessagebox(temp + Form1.errorstr + "8)");
                    frametemp.ShowDialog();
                    frametemp.Dispose();
                }
                else
                {
                    value = (string)rows[0]["oper"];
                }
            }
        }
        //类功能
        public string comm()
        {
            string command = "";
            // A missing value is treated as unset and gives "".
            if (value == null)
            {
                return command;
            }
            else
            {
                // The address is always two hex digits, and the built-in row values are two as
                // well, giving four characters.
                command = address.ToString("X2") + value;
                return (command);
            }
        }
    }
    /// <summary>
    /// Decodes a twobytecommon string into decimal text: one digit for address type, three for the
    /// address, and three for the value on operbool rows. Example: 0AFE for Power Level gives type
    /// 0, address 5 and value 254, so 0005254.
    /// </summary>
    class twobytecommonexplain
    {
        private int addresstype;//地址类型
        private byte address;//目标地址
        private byte value;
        private string retemp = ""; //返回的值
        //构造函数
        public twobytecommonexplain(string name, string targetandoper)
        {
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = command.commandtable.Select(command.namefilter(name));
            if ((bool)rows[0]["targetbool"] == true)
            {
                // Only the first two hex characters before any '|' are read, and a shorter part
                // throws.
                address = byte.Parse(targetandoper.Split('|')[0].Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                //0 short address 1 group 2 broadcast
                if ((address & 0x80) == 0x00)
                {
                    addresstype = 0; address = (byte)(address >> 1);
                }
                else if ((address & 0xE0) == 0x80)
                {
                    // Group bytes are 0x80–0x9F. Masking off bit 7 and shifting right recovers the
                    // group number, so 0x87 gives 3.
                    addresstype = 1; address = (byte)((address & 0x7F) >> 1);
                }
                else if ((address & 0xFE) == 0xFE)
                {
                    // 0xFE and 0xFF are both broadcast, and the byte is kept as 254 or 255 in the
                    // output.
                    addresstype = 2;
                }
                else //报错
                {
                    //为广播地址
                    string temp = "";
                    switch (Form1.cureentlanguage)
                    {
                        case 1: ; temp = "原地址不符合标准，已转化为广播地址。"; break; //简体
                        case 2: temp = "原地址不符合標準，已轉化為廣播地址。"; break;//繁体
                        case 0: temp = "The original address is not in conformity with the standards, has been converted to the broadcast address."; break; //英文  
                        default: temp = "The original address is not in conformity with the standards, has been converted to the broadcast address."; break;
                    }
                    selfmessagebox frametemp = new selfmessagebox(temp + Form1.errorstr + "9)");
                    frametemp.ShowDialog();
                    frametemp.Dispose();
                    // Bytes 0xA0–0xFD reach this branch and, after the message, are rewritten as
                    // broadcast with address 255.
                    addresstype = 2; address = 255;
                }
                retemp = addresstype.ToString("D1") + address.ToString("D3"); //参数变量C传地址
            }
            if ((bool)rows[0]["operbool"] == true)
            {
                // The value is read from characters 2–3 of the whole input, not of the part before
                // '|'.
                value = byte.Parse(targetandoper.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                retemp += value.ToString("D3");
            }

        }
        //类功能
        public string comm()
        {
            return retemp;
        }
    }
    /// <summary>
    /// Encodes a 16-bit value into a six-part command. The address follows the same rules as
    /// twobytecommon, but the operand is always the caller's hex text, whatever operbool says.
    /// </summary>
    class Color_Temperature
    {
        //变量声明
        private string value;
        byte address = 0;
        //构造函数
        public Color_Temperature(int targettype, byte target, string oper, string name)
        {
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = command.commandtable.Select(command.namefilter(name));
            if ((bool)rows[0]["targetbool"] == true)
            {
                switch (targettype)
                {
                    //0 short address 1 group 2 broadcast
                    case 0: address = (byte)(target << 1 & 0x7F | byte.Parse(rows[0]["target"].ToString())); break;
                    case 1: address = (byte)(target << 1 | 0x80 | byte.Parse(rows[0]["target"].ToString())); break;
                    case 2: address = (byte)(0xFE | byte.Parse(rows[0]["target"].ToString())); break;
                }
            }
            else
            {
                address = (byte)rows[0]["target"];
            }
            // Parsed as hex and padded to at least four digits, so "1A" becomes 001A. The first
            // two digits go into the C3 part and the next two into the A3 part.
            value = uint.Parse(oper, System.Globalization.NumberStyles.HexNumber).ToString("X4");
        }
        //类功能
        public string comm()
        {
            string command = "";
            // With the built-in row target 1, every computed address has bit 0 set. So 0 only
            // arises when targettype is outside 0–2 and the switch leaves address unset.
            if (address == 0 || value == null)
            {
                return command;
            }
            else
            {
                // For value "1234" at address 0x0B this gives "C312|A334|C108|0BE7|C108|0BE2". The
                // decoder drops the separators and reads the value back from characters 2–3 and
                // 6–7, and the address from characters 12–13.
                command = "C3" + value.Substring(0, 2) + "|A3" + value.Substring(2, 2) + "|C108|" + address.ToString("X2") + "E7|C108|" + address.ToString("X2") + "E2";
                return (command);
            }
        }
    }
    /// <summary>
    /// Decodes the Color_Temperature layout. Example: C312|A334|C108|0BE7|C108|0BE2 gives address
    /// type 0, address 5 and value 0x1234 = 4660, so comm returns 000504660.
    /// </summary>
    class Color_Temperatureexplain
    {
        private int addresstype;//地址类型
        private byte address;//目标地址
        private UInt16 value;
        private string retemp = ""; //返回的值
        //构造函数
        public Color_Temperatureexplain(string name, string targetandoper)
        {
            // Removing the separators fixes the offsets used below. The result must be at least 14
            // characters, or Substring throws.
            string copy = targetandoper.Replace("|", ""); //转换成DZHB格式
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = command.commandtable.Select(command.namefilter(name));
            if ((bool)rows[0]["targetbool"] == true)
            {
                address = byte.Parse(copy.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
                //0 short address 1 group 2 broadcast
                if ((address & 0x80) == 0x00)
                {
                    addresstype = 0; address = (byte)(address >> 1);
                }
                else if ((address & 0xE0) == 0x80)
                {
                    addresstype = 1; address = (byte)((address & 0x7F) >> 1);
                }
                else if ((address & 0xFE) == 0xFE)
                {
                    addresstype = 2;
                }
                else //为广播地址
                {
                    string temp = "";
                    switch (Form1.cureentlanguage)
                    {
                        case 1: ; temp = "原地址不符合标准，已转化为广播地址。"; break; //简体
                        case 2: temp = "原地址不符合標準，已轉化為廣播地址。"; break;//繁体
                        case 0: temp = "The original address is not in conformity with the standards, has been converted to the broadcast address."; break; //英文  
                        default: temp = "The original address is not in conformity with the standards, has been converted to the broadcast address."; break;
                    }
                    selfmessagebox frametemp = new selfmessagebox(temp + Form1.errorstr + "10)");
                    frametemp.ShowDialog();
                    frametemp.Dispose();
                    // Same fallback as twobytecommonexplain: unrecognised bytes become broadcast
                    // 255 after the message.
                    addresstype = 2; address = 255;
                }
                //参数变量
                retemp = retemp + addresstype.ToString("D1") + address.ToString("D3"); //参数变量C传地址
            }
            if ((bool)rows[0]["operbool"] == true)
            {
                // The high byte comes from characters 2–3 and the low byte from 6–7. D5 gives five
                // digits, enough for a 16-bit value up to 65535.
                value = (UInt16)ushort.Parse(copy.Substring(2, 2) + copy.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                retemp += value.ToString("D5");
            }
        }
        //类功能
        public string comm()
        {
            return retemp;
        }
    }
    /// <summary>
    /// Holds user-defined commands whose stored oper is the complete command string, which comm
    /// returns unchanged.
    /// </summary>
    class addcommon
    {
        //变量声明
        private string value;
        //构造函数
        public addcommon(string name)
        {
            DataRow[] rows;
            //在Dataset读取指令表信息
            rows = command.commandtable.Select(command.namefilter(name));
            // Unlike the other encoders, it never consults the target or operand, only the row's
            // oper.
            value = (string)rows[0]["oper"];
        }
        //类功能
        public string comm()
        {
            if (value == null)
            {
                return "";
            }
            else return value;
        }
    }
}
