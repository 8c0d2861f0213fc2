/*
 * Runs a dialog that edits one 15-byte command record: a first command (COM A) with an optional
 * operand and a target, plus an optional second command (COM B) with its own operand. The
 * constructor decodes a given record into the controls. Setting a combo box index there fires the
 * selection handlers wired in InitializeComponent, and those handlers rebuild the operand lists
 * and enable or disable the panels. The OK button checks the controls and encodes them back into
 * recom, which the caller reads through revalue. While COM B's list is open it gets a blank first
 * item so the user can choose no second command; the mouse wheel handler and isSelected serve the
 * same purpose.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LCDpingbianji
{
    public partial class zhilingshezhi : Form
    {
        /// <summary>
        /// Language code read on Load: 1 is simplified Chinese, 2 is traditional Chinese, and 0 or
        /// any other value is English. It is still 0 while the constructor runs, so handlers fired
        /// there set English operand titles until Load rewrites them.
        /// </summary>
        int lg = 0;
        /// <summary>
        /// Raised by the wheel handler after it clears COM B. The COM B handler consumes it the
        /// next time index 0 arrives and turns that selection back into -1.
        /// </summary>
        bool isSelected = false;    // //可设置超时为0的指令，但在下拉菜单中不选择任何指令。设置为true时为选择了null.
        /// <summary>
        /// COM B index held when its list was opened, compared on close to tell a real change.
        /// </summary>
        int comBIndexBeforeDrop = -1;
        /// <summary>
        /// Record layout, read here and written by the OK button: byte 0 is the target kind (0 all,
        /// 1 group, 2 address), bytes 1-4 the target index, byte 5 the COM A index, bytes 6-9
        /// operand A, byte 10 the COM B index or 255 for none, and bytes 11-14 operand B.
        /// Multi-byte values are big-endian. A null record, or one whose length is not 15, opens
        /// the dialog empty.
        /// </summary>
        public zhilingshezhi( byte[] com )
        {
            InitializeComponent();
            if (com == null || com.Length != 15)
            {
                // Both commands start unselected and the target lists start at their first entry.
                // All three panels are disabled, so only the command lists can be used until COM A
                // is chosen.
                comboBox_COMA.SelectedIndex = -1;
                comboBox_COMB.SelectedIndex = -1;
                comboBox_groupa.SelectedIndex = 0;
                comboBox_addressa.SelectedIndex = 0;
                panel_操作码B.Enabled = false;
                panel_操作码A.Enabled = false;
                panel_目标A.Enabled = false;
            }                   
            else {
                try {
                    // Fires comboBox_COMA_SelectedIndexChanged, which fills the operand A list and
                    // sets panel_操作码A.Enabled; the check further down depends on that. A byte
                    // above 13 is outside the list, so SelectedIndex throws and control goes to
                    // the catch.
                    comboBox_COMA.SelectedIndex = com[5];
                    // Checking a radio button fires radioButton_AddressA_CheckedChanged, which
                    // enables the matching list. AllA is already checked by the designer, so case
                    // 0 raises no event.
                    switch (com[0]) {
                        case 0:
                            radioButton_AllA.Checked = true;
                            break;
                        case 1:
                            radioButton_GroupA.Checked = true;
                            // The four bytes combine big-endian into a list index; for example,
                            // bytes 0,0,0,5 select group 05. An index past the 16 group entries
                            // throws and is caught below.
                            comboBox_groupa.SelectedIndex = com[1] * 256 * 256 * 256 + com[2] * 256 * 256 + com[3] * 256 + com[4];
                            break;
                        case 2:
                            radioButton_AddressA.Checked = true;
                            comboBox_addressa.SelectedIndex = com[1] * 256 * 256 * 256 + com[2] * 256 * 256 + com[3] * 256 + com[4];
                            break;
                        default:
                            // An unknown kind leaves no radio button checked. The OK button then
                            // falls into its broadcast branch and writes kind 0.
                            radioButton_AllA.Checked = false;
                            radioButton_GroupA.Checked = false;
                            radioButton_AddressA.Checked = false;
                            break;
                    }
                    int cs;
                    int i;
                    // Operand A is read only when the handler enabled its panel, which happens for
                    // COM A index 1, 3 or 8. The other commands carry no operand bytes.
                    if (panel_操作码A.Enabled)
                    {   
                        cs = com[6] * 256 * 256 * 256 + com[7] * 256 * 256 + com[8] * 256 + com[9];
                        if (com[5] == 3) //亮度值是从小到大设置选项的
                        {
                            // Brightness is stored as a list position, so 0 selects "005" and 12
                            // selects "100". A value out of range is skipped, and the first entry
                            // the handler chose stays selected.
                            if (cs > -1 && cs < comboBox_操作码A.Items.Count)
                                comboBox_操作码A.SelectedIndex = cs;
                        }
                        else {
                            // Color temperature and scene are stored as the values themselves, so
                            // the loop looks for the entry whose number matches. For example, 3500
                            // finds "3500" at index 2 and 7 finds "07" at index 7. If nothing
                            // matches, the handler's first entry stays selected.
                            for (i = 0; i < comboBox_操作码A.Items.Count; i++)
                            {
                   
                                if (Int32.Parse(comboBox_操作码A.Items[i].ToString()) == cs)
                                {
                                    comboBox_操作码A.SelectedIndex = i;
                                }
                            }
                        }
                        
                    }
                    // 255 is the value the OK button writes when COM B is empty.
                    if (com[10] == 255) {
                        comboBox_COMB.SelectedIndex = -1;
                        panel_操作码B.Enabled = false;
                    }
                    else {
                        // Fires comboBox_COMB_SelectedIndexChanged to build the operand B list.
                        // isSelected is false at this point, so index 0 is treated as a real
                        // command.
                        comboBox_COMB.SelectedIndex = com[10];
                        if (panel_操作码B.Enabled)
                        {
                            cs = com[11] * 256 * 256 * 256 + com[12] * 256 * 256 + com[13] * 256 + com[14];
                            if (com[10] == 3) //亮度值是从小到大设置选项的
                            {
                                if (cs > -1 && cs < comboBox_操作码B.Items.Count)
                                    comboBox_操作码B.SelectedIndex = cs;
                            }
                            else{
                                for (i = 0; i < comboBox_操作码B.Items.Count; i++)
                                {
                                    if (Int32.Parse(comboBox_操作码B.Items[i].ToString()) == cs)
                                    {
                                        comboBox_操作码B.SelectedIndex = i;
                                    }
                                }
                            }
                        }
                    }
           
                } catch (Exception ex) {
                    // The command lists are cleared before the exception goes on. Because a
                    // constructor that throws yields no object, the caller gets no dialog.
                    comboBox_COMA.SelectedIndex = -1;
                    comboBox_COMB.SelectedIndex = -1;
                    throw ex;   // 文件可能被篡改了，抛出异常。
                }

            }  // end else
            
        }

        /// <summary>
        /// Runs after the constructor. It sets both operand titles to the scene caption for the
        /// saved language, whatever commands were decoded, and then relabels the fixed captions.
        /// The wheel handler for COM B is attached here rather than in InitializeComponent.
        /// </summary>
        private void zhilingshezhi_Load(object sender, EventArgs e)
        {
            lg = CalriNia.contorl.readlanguage();//获取保存的语言配置
            switch (lg)
            {
                case 1: label_操作码标题A.Text = "场景:";  label_操作码标题B.Text = "场景:"; break;//简体中文
                case 2: label_操作码标题A.Text = "場景：";   label_操作码标题B.Text = "場景："; break;//繁體中文
                case 0: label_操作码标题A.Text = "Scene：";  label_操作码标题B.Text = "Scene："; break;//英文
                default: label_操作码标题A.Text = "Scene：";  label_操作码标题B.Text = "Scene："; break;
            }
            changelanguage(lg);
            comboBox_COMB.MouseWheel += new MouseEventHandler( combox_comb_mousewheel );
        }

        /// <summary>
        /// When the wheel turns up (positive Delta) while COM B is on its first item or empty, the
        /// selection is forced to empty with the index handler detached. No panel update runs at
        /// that moment, and isSelected is raised for the handler to act on later. Turning down, or
        /// turning up from any later item, does nothing extra here.
        /// </summary>
        private void combox_comb_mousewheel(object sender, MouseEventArgs e)
        {
            int delta = e.Delta;
            if (delta > 0)
            {
                if (comboBox_COMB.SelectedIndex == 0 || comboBox_COMB.SelectedIndex == -1) {
                    // Removing a newly built EventHandler works because delegates with the same
                    // target and method compare equal.
                    comboBox_COMB.SelectedIndexChanged -= new EventHandler(comboBox_COMB_SelectedIndexChanged);
                    comboBox_COMB.SelectedIndex = -1;
                    comboBox_COMB.SelectedIndexChanged += new EventHandler(comboBox_COMB_SelectedIndexChanged);
                    isSelected = true;
                }
            }    
        }

        /// <summary>
        /// Returns the array itself, not a copy. Before any OK click it is all zeros. A full record
        /// is present only after the OK button reaches DialogResult.OK; a failed check keeps the
        /// bytes written before it.
        /// </summary>
        public byte[] revalue()
        {
            return recom;
        }
        /// <summary>
        /// Output record filled by button_确定_Click, in the same layout the constructor reads.
        /// </summary>
        byte[] recom = new byte[15];
        /// <summary>
        /// Sets up the operand B panel for the chosen second command. Only indices 1, 3 and 8 take
        /// a value. Any index outside 0..13, including -1, leaves the target panel enabled only if COM A is chosen.
        /// </summary>
        private void comboBox_COMB_SelectedIndexChanged(object sender, EventArgs e)
        {
            uint cs;
            int com_index = comboBox_COMB.SelectedIndex;
            switch (com_index)
            {
                // Scene: sixteen entries, "00" to "15", built with D2 formatting and shown with no
                // unit.
                case 8:
                    panel_操作码B.Enabled = true;
                    panel_目标A.Enabled = true;
                    switch (lg)
                    {
                        case 1: label_操作码标题B.Text = "场景：";   break;//简体中文
                        case 2: label_操作码标题B.Text = "場景：";   break;//繁體中文
                        case 0: label_操作码标题B.Text = "Scene：";  break;//英文
                        default: label_操作码标题B.Text = "Scene：";  break;
                    }
                    label_单位B.Text = "";
                    comboBox_操作码B.Items.Clear();
                    for (cs = 0; cs < 16; cs++)
                    {
                        comboBox_操作码B.Items.Add(cs.ToString("D2"));
                    }
                    comboBox_操作码B.SelectedIndex = 0;
                    break;
                // Brightness: thirteen fixed percentages. The OK button stores the position in
                // this list, not the percentage.
                case 3:
                    panel_操作码B.Enabled = true;
                    panel_目标A.Enabled = true;
                    switch (lg)
                    {
                        case 1: label_操作码标题B.Text = "亮度：";   break;//简体中文
                        case 2: label_操作码标题B.Text = "亮度：";   break;//繁體中文
                        case 0: label_操作码标题B.Text = "Brightness：";  break;//英文
                        default: label_操作码标题B.Text = "Brightness：";  break;
                    }
                    label_单位B.Text = "%";
                    comboBox_操作码B.Items.Clear();
                    comboBox_操作码B.Items.Add("005");
                    comboBox_操作码B.Items.Add("010");
                    comboBox_操作码B.Items.Add("015");
                    comboBox_操作码B.Items.Add("020");
                    comboBox_操作码B.Items.Add("030");
                    comboBox_操作码B.Items.Add("040");
                    comboBox_操作码B.Items.Add("045");
                    comboBox_操作码B.Items.Add("050");
                    comboBox_操作码B.Items.Add("060");
                    comboBox_操作码B.Items.Add("070");
                    comboBox_操作码B.Items.Add("080");
                    comboBox_操作码B.Items.Add("090");
                    comboBox_操作码B.Items.Add("100");
                    comboBox_操作码B.SelectedIndex = 0;
                    break;
                // Color temperature: ten kelvin values, which the OK button stores as the numbers
                // themselves.
                case 1:
                    panel_操作码B.Enabled = true;
                    panel_目标A.Enabled = true;
                    switch (lg)
                    {
                        case 1: label_操作码标题B.Text = "色温：";   break;//简体中文
                        case 2: label_操作码标题B.Text = "色溫：";   break;//繁體中文
                        case 0: label_操作码标题B.Text = "Color Temperature：";  break;//英文
                        default: label_操作码标题B.Text = "Color Temperature：";  break;
                    }
                    label_单位B.Text = "K";
                    comboBox_操作码B.Items.Clear();
                    comboBox_操作码B.Items.Add("2700");
                    comboBox_操作码B.Items.Add("3000");
                    comboBox_操作码B.Items.Add("3500");
                    comboBox_操作码B.Items.Add("4000");
                    comboBox_操作码B.Items.Add("4500");
                    comboBox_操作码B.Items.Add("4700");
                    comboBox_操作码B.Items.Add("5000");
                    comboBox_操作码B.Items.Add("5200");
                    comboBox_操作码B.Items.Add("6000");
                    comboBox_操作码B.Items.Add("6500");
                    comboBox_操作码B.SelectedIndex = 0;
                    break;
                case 0:
                    // Index 0 arriving right after the wheel handler raised isSelected is turned
                    // back into -1. Setting -1 re-enters this handler, which runs the default
                    // branch, disables operand B and clears the text.
                    if (isSelected)
                    {
                        isSelected = false;
                        comboBox_COMB.SelectedIndex = -1;
                    }
                    else{
                        panel_操作码B.Enabled = false;
                        panel_目标A.Enabled = true;
                    }
                    break;
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                    panel_操作码B.Enabled = false;
                    panel_目标A.Enabled = true;
                    break;
                // -1 lands here. The target panel follows COM A alone, so a dialog opened empty
                // stays locked until COM A is chosen.
                default :
                    panel_操作码B.Enabled = false;
                    panel_目标A.Enabled = comboBox_COMA.SelectedIndex >= 0;
                    comboBox_COMB.Text = "";
                    break;
            }

            // Ensures an enabled operand panel never shows an empty choice while its list has
            // entries. Otherwise the OK button's -1 check would reject it.
            if (panel_操作码B.Enabled && comboBox_操作码B.SelectedIndex == -1 && comboBox_操作码B.Items.Count > 0)
            {
                comboBox_操作码B.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Works like the COM B handler but for the first command. Indices 1, 3 and 8 fill and
        /// enable operand A. Every other index from 0 to 13 enables only the target, and -1 or any
        /// other value disables both panels. Unlike COM B, index 0 is always a normal command here.
        /// </summary>
        private void comboBox_COMA_SelectedIndexChanged(object sender, EventArgs e)
        {
            uint cs;
            int com_index = comboBox_COMA.SelectedIndex;
            switch (com_index)
            {
                case 8:
                    panel_目标A.Enabled = true;
                    panel_操作码A.Enabled = true;
                    switch (lg)
                    {
                        case 1: label_操作码标题A.Text = "场景：";   break;//简体中文
                        case 2: label_操作码标题A.Text = "場景：";   break;//繁體中文
                        case 0: label_操作码标题A.Text = "Scene：";  break;//英文
                        default: label_操作码标题A.Text = "Scene：";  break;
                    }
                    label_单位A.Text = "";
                    // Clearing and refilling the list resets its selection, so an operand chosen
                    // for an earlier command is not carried over.
                    comboBox_操作码A.Items.Clear();
                    for (cs = 0; cs < 16; cs++)
                    {
                        comboBox_操作码A.Items.Add(cs.ToString("D2"));
                    }
                    comboBox_操作码A.SelectedIndex = 0;
                    break;
                case 3:
                    panel_目标A.Enabled = true;
                    panel_操作码A.Enabled = true;
                    switch (lg)
                    {
                        case 1: label_操作码标题A.Text = "亮度：";   break;//简体中文
                        case 2: label_操作码标题A.Text = "亮度：";   break;//繁體中文
                        case 0: label_操作码标题A.Text = "Brightness：";  break;//英文
                        default: label_操作码标题A.Text = "Brightness：";  break;
                    }
                    label_单位A.Text = "%";
                    comboBox_操作码A.Items.Clear();
                    comboBox_操作码A.Items.Add("005");
                    comboBox_操作码A.Items.Add("010");
                    comboBox_操作码A.Items.Add("015");
                    comboBox_操作码A.Items.Add("020");
                    comboBox_操作码A.Items.Add("030");
                    comboBox_操作码A.Items.Add("040");
                    comboBox_操作码A.Items.Add("045");
                    comboBox_操作码A.Items.Add("050");
                    comboBox_操作码A.Items.Add("060");
                    comboBox_操作码A.Items.Add("070");
                    comboBox_操作码A.Items.Add("080");
                    comboBox_操作码A.Items.Add("090");
                    comboBox_操作码A.Items.Add("100");
                    comboBox_操作码A.SelectedIndex = 0;
                    break;
                case 1:
                    panel_目标A.Enabled = true;
                    panel_操作码A.Enabled = true;
                    switch (lg)
                    {
                        case 1: label_操作码标题A.Text = "色温：";   break;//简体中文
                        case 2: label_操作码标题A.Text = "色溫：";   break;//繁體中文
                        case 0: label_操作码标题A.Text = "Color Temperature：";  break;//英文
                        default: label_操作码标题A.Text = "Color Temperature：";  break;
                    }
                    label_单位A.Text = "K";
                    comboBox_操作码A.Items.Clear();
                    comboBox_操作码A.Items.Add("2700");
                    comboBox_操作码A.Items.Add("3000");
                    comboBox_操作码A.Items.Add("3500");
                    comboBox_操作码A.Items.Add("4000");
                    comboBox_操作码A.Items.Add("4500");
                    comboBox_操作码A.Items.Add("4700");
                    comboBox_操作码A.Items.Add("5000");
                    comboBox_操作码A.Items.Add("5200");
                    comboBox_操作码A.Items.Add("6000");
                    comboBox_操作码A.Items.Add("6500");
                    comboBox_操作码A.SelectedIndex = 0;
                    break;
                case 0:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                    panel_目标A.Enabled = true;
                    panel_操作码A.Enabled = false;  
                    break;
                default:
                    panel_目标A.Enabled = false;
                    panel_操作码A.Enabled = false;     
                    break;
            }
            if (panel_操作码A.Enabled && comboBox_操作码A.SelectedIndex == -1 && comboBox_操作码A.Items.Count > 0)
            {
                comboBox_操作码A.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// All three radio buttons share this handler. It reads their checked state rather than the
        /// sender, so it gives the same result whichever button fired. Only the list for the
        /// checked kind is enabled, and that list gets its first entry if nothing was chosen.
        /// </summary>
        private void radioButton_AddressA_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_AddressA.Checked)
            {
                comboBox_addressa.Enabled = true;
                if (comboBox_addressa.SelectedIndex == -1 && comboBox_addressa.Items.Count > 0)
                {
                    comboBox_addressa.SelectedIndex = 0;
                }
                comboBox_groupa.Enabled = false;
            }
            else if (radioButton_GroupA.Checked)
            {
                comboBox_addressa.Enabled = false;
                comboBox_groupa.Enabled = true;
                if (comboBox_groupa.SelectedIndex == -1 && comboBox_groupa.Items.Count > 0)
                {
                    comboBox_groupa.SelectedIndex = 0;
                }
            }
            else
            {
                comboBox_addressa.Enabled = false;
                comboBox_groupa.Enabled = false;
            }
        }

        /// <summary>
        /// Writes recom in this order: COM A, operand A, target, COM B, operand B. DialogResult is
        /// set to OK only at the end, which closes the form when it was shown with ShowDialog. Each
        /// failed check shows a selfmessagebox with its own code and returns. The dialog stays
        /// open, and the bytes written so far stay in recom.
        /// </summary>
        private void button_确定_Click(object sender, EventArgs e)
        {
            uint cs;
            string tip;
            selfmessagebox sd;
            // COM A is required. Any index outside 0 to 13, in practice -1, goes to the final
            // else.
            if (comboBox_COMA.SelectedIndex <= 13 && comboBox_COMA.SelectedIndex >= 0) {
                recom[5] = (byte)comboBox_COMA.SelectedIndex; // Indicate that the command is in the scope of group and the meanning of operation, the specific function

                if (panel_操作码A.Enabled) { // 检测到指令包含了操作码A
                    if (comboBox_操作码A.SelectedIndex == -1)
                    {   
                        switch (CalriNia.Form1.cureentlanguage)
                        {
                            case 1: tip = "选择的" + label4.Text + "的值无效，请重新选择";  break;//简体中文
                            case 2: tip = "選擇的" + label4.Text + "的值無效，請重新選擇";  break;//繁體中文
                            case 0: tip = "Invalid value of the " + label4.Text + "!"; break;//英文
                            default: tip = "The file path is invalid!"; break;
                        }
                        sd = new selfmessagebox(tip+CalriNia.Form1.errorstr+"226)");
                        sd.ShowDialog();
                        sd.Dispose();
                        return;
                    }
                    // Maps the operand text to the stored value. Brightness texts map to their
                    // list position, for example "045" to 6. Color temperatures and scene codes
                    // map to their own numbers. The three sets cannot collide: brightness texts
                    // have three digits, temperatures four and scenes two.
                    switch (comboBox_操作码A.Text)
                    {
                        case "005":
                            cs = 0;
                            break;
                        case "010":
                            cs = 1;
                            break;
                        case "015":
                            cs = 2;
                            break;
                        case "020":
                            cs = 3;
                            break;
                        case "030":
                            cs = 4;
                            break;
                        case "040":
                            cs = 5;
                            break;
                        case "045":
                            cs = 6;
                            break;
                        case "050":
                            cs = 7;
                            break;
                        case "060":
                            cs = 8;
                            break;
                        case "070":
                            cs = 9;
                            break;
                        case "080":
                            cs = 10;
                            break;
                        case "090":
                            cs = 11;
                            break;
                        case "100":
                            cs = 12;
                            break;
                        case "2700":
                            cs = 2700;
                            break;
                        case "3000":
                            cs = 3000;
                            break;
                        case "3500":
                            cs = 3500;
                            break;
                        case "4000":
                            cs = 4000;
                            break;
                        case "4500":
                            cs = 4500;
                            break;
                        case "4700":
                            cs = 4700;
                            break;
                        case "5000":
                            cs = 5000;
                            break;
                        case "5200":
                            cs = 5200;
                            break;
                        case "6000":
                            cs = 6000;
                            break;
                        case "6500":
                            cs = 6500;
                            break;
                        // for 场景代号
                        case "00":
                            cs = 0;
                            break;
                        case "01":
                            cs = 1;
                            break;
                        case "02":
                            cs = 2;
                            break;
                        case "03":
                            cs = 3;
                            break;
                        case "04":
                            cs = 4;
                            break;
                        case "05":
                            cs = 5;
                            break;
                        case "06":
                            cs = 6;
                            break;
                        case "07":
                            cs = 7;
                            break;
                        case "08":
                            cs = 8;
                            break;
                        case "09":
                            cs = 9;
                            break;
                        case "10":
                            cs = 10;
                            break;
                        case "11":
                            cs = 11;
                            break;
                        case "12":
                            cs = 12;
                            break;
                        case "13":
                            cs = 13;
                            break;
                        case "14":
                            cs = 14;
                            break;
                        case "15":
                            cs = 15;
                            break;
                    
                        // Any other text is rejected with an error box, and the dialog stays open.
                        default:
                            switch (lg)
                            {
                                case 1: tip = "出错"; break;//简体中文
                                case 2: tip = "出錯"; break;//繁體中文
                                case 0: tip = "Error!"; break;//英文
                                default: tip = "Error!"; break;
                            }
                            sd = new selfmessagebox(tip+CalriNia.Form1.errorstr+"194)");
                            sd.ShowDialog();
                            sd.Dispose();
                            return;
                    }
                    // Big-endian split. For example, 4500 is 0x1194, which gives the bytes 0, 0,
                    // 17, 148.
                    recom[6] = (byte)(cs >> 24);
                    recom[7] = (byte)(cs >> 16);
                    recom[8] = (byte)(cs >> 8);
                    recom[9] = (byte)(cs);
                }         
                else
                {
                    // A command without an operand stores zero in these bytes.
                    recom[6] = 0;
                    recom[7] = 0;
                    recom[8] = 0;
                    recom[9] = 0;
                }

                if (radioButton_AddressA.Checked)
                {
                    if (comboBox_addressa.SelectedIndex == -1)
                    {
                        switch (CalriNia.Form1.cureentlanguage)
                        {
                            case 1: tip = "选择的" + label3.Text + "的值无效，请重新选择";  break;//简体中文
                            case 2: tip = "選擇的" + label3.Text + "的值無效，請重新選擇";  break;//繁體中文
                            case 0: tip = "Invalid value of the " + label3.Text + "!"; break;//英文
                            default: tip = "The file path is invalid!"; break;
                        }
                        sd = new selfmessagebox(tip+CalriNia.Form1.errorstr+"227)");
                        sd.ShowDialog();
                        sd.Dispose();
                        return;
                    }
                    // Kind 2 stores the address list position, which equals the number shown. For
                    // example, "12" gives the bytes 0,0,0,12.
                    recom[0] = 2;
                    cs = (uint)comboBox_addressa.SelectedIndex;
                    recom[1] = (byte)(cs >> 24);
                    recom[2] = (byte)(cs >> 16);
                    recom[3] = (byte)(cs >> 8);
                    recom[4] = (byte)(cs);
                }
                else if (radioButton_GroupA.Checked)
                {   
                    if (comboBox_groupa.SelectedIndex == -1)
                    {
                        switch (CalriNia.Form1.cureentlanguage)
                        {
                            case 1: tip = "选择的" + label3.Text + "的值无效，请重新选择";  break;//简体中文
                            case 2: tip = "選擇的" + label3.Text + "的值無效，請重新選擇";  break;//繁體中文
                            case 0: tip = "Invalid value of the " + label3.Text + "!"; break;//英文
                            default: tip = "The file path is invalid!"; break;
                        }
                        sd = new selfmessagebox(tip+CalriNia.Form1.errorstr+"228)");
                        sd.ShowDialog();
                        sd.Dispose();
                        return;
                    }
                    // Kind 1 stores the group list position, from 0 to 15.
                    recom[0] = 1;
                    cs = (uint)comboBox_groupa.SelectedIndex;
                    recom[1] = (byte)(cs >> 24);
                    recom[2] = (byte)(cs >> 16);
                    recom[3] = (byte)(cs >> 8);
                    recom[4] = (byte)(cs);
                }
                else
                {
                    // 目标为广播
                    recom[0] = 0;
                    recom[1] = 0;
                    recom[2] = 0;
                    recom[3] = 0;
                    recom[4] = 0;
                }

                // COM B is optional. -1 is written as 255, which the constructor reads back as no
                // second command.
                if (comboBox_COMB.SelectedIndex <= 13 && comboBox_COMB.SelectedIndex >= 0)
                {
                    recom[10] = (byte)comboBox_COMB.SelectedIndex; // Indicate that the command is in the scope of group and the meanning of operation, the specific function
                    if (panel_操作码B.Enabled) { // 检测到指令包含了操作码B
                        if (comboBox_操作码B.SelectedIndex == -1)
                        {
                            switch (CalriNia.Form1.cureentlanguage)
                            {
                                case 1: tip = "选择的" + label2.Text + "的值无效，请重新选择";  break;//简体中文
                                case 2: tip = "選擇的" + label2.Text + "的值無效，請重新選擇";  break;//繁體中文
                                case 0: tip = "Invalid value of the " + label2.Text + "!"; break;//英文
                                default: tip = "The file path is invalid!"; break;
                            }
                            sd = new selfmessagebox(tip+CalriNia.Form1.errorstr+"229)");
                            sd.ShowDialog();
                            sd.Dispose();
                            return;
                        }
                        // Same mapping as for operand A, written to bytes 11-14.
                        switch (comboBox_操作码B.Text)
                        {
                            case "005":
                                cs = 0;
                                break;
                            case "010":
                                cs = 1;
                                break;
                            case "015":
                                cs = 2;
                                break;
                            case "020":
                                cs = 3;
                                break;
                            case "030":
                                cs = 4;
                                break;
                            case "040":
                                cs = 5;
                                break;
                            case "045":
                                cs = 6;
                                break;
                            case "050":
                                cs = 7;
                                break;
                            case "060":
                                cs = 8;
                                break;
                            case "070":
                                cs = 9;
                                break;
                            case "080":
                                cs = 10;
                                break;
                            case "090":
                                cs = 11;
                                break;
                            case "100":
                                cs = 12;
                                break;
                            case "2700":
                                cs = 2700;
                                break;
                            case "3000":
                                cs = 3000;
                                break;
                            case "3500":
                                cs = 3500;
                                break;
                            case "4000":
                                cs = 4000;
                                break;
                            case "4500":
                                cs = 4500;
                                break;
                            case "4700":
                                cs = 4700;
                                break;
                            case "5000":
                                cs = 5000;
                                break;
                            case "5200":
                                cs = 5200;
                                break;
                            case "6000":
                                cs = 6000;
                                break;
                            case "6500":
                                cs = 6500;
                                break;
                         
                            case "00":
                                cs = 0;
                                break;
                            case "01":
                                cs = 1;
                                break;
                            case "02":
                                cs = 2;
                                break;
                            case "03":
                                cs = 3;
                                break;
                            case "04":
                                cs = 4;
                                break;
                            case "05":
                                cs = 5;
                                break;
                            case "06":
                                cs = 6;
                                break;
                            case "07":
                                cs = 7;
                                break;
                            case "08":
                                cs = 8;
                                break;
                            case "09":
                                cs = 9;
                                break;
                            case "10":
                                cs = 10;
                                break;
                            case "11":
                                cs = 11;
                                break;
                            case "12":
                                cs = 12;
                                break;
                            case "13":
                                cs = 13;
                                break;
                            case "14":
                                cs = 14;
                                break;
                            case "15":
                                cs = 15;
                                break;
                            default:
                                switch (lg)
                                {
                                    case 1: tip = "出错"; break;//简体中文
                                    case 2: tip = "出錯"; break;//繁體中文
                                    case 0: tip = "Error!"; break;//英文
                                    default: tip = "Error!"; break;
                                }
                                sd = new selfmessagebox(tip+CalriNia.Form1.errorstr+"195)");
                                sd.ShowDialog();
                                sd.Dispose();
                                return;
                        }
                        recom[11] = (byte)(cs >> 24);
                        recom[12] = (byte)(cs >> 16);
                        recom[13] = (byte)(cs >> 8);
                        recom[14] = (byte)(cs);
                    }else{
                        recom[11] = 0;
                        recom[12] = 0;
                        recom[13] = 0;
                        recom[14] = 0;
                    }   
                }else { // COM B is null
                    recom[10] = 255;
                    recom[11] = 0;
                    recom[12] = 0;
                    recom[13] = 0;
                    recom[14] = 0;
                }
                // Reached only after every check has passed, so recom now holds a complete record.
                DialogResult = DialogResult.OK;
            }
            else {
                // Without COM A nothing is encoded, and the dialog stays open after the message.
                switch (lg)
                {
                    case 1: tip = "请先选择指令A。"; break;//简体中文
                    case 2: tip = "請先選擇指令A。"; break;//繁體中文
                    case 0: tip = "COM A not set!"; break;//英文
                    default: tip = "COM A not set!"; break;
                }
                sd = new selfmessagebox(tip+CalriNia.Form1.errorstr+"196)");
                sd.ShowDialog();
                sd.Dispose();
            }
        }

        private void button_取消_Click(object sender, EventArgs e)
        {
            // Leaves recom as it was, so the caller has to look at DialogResult before trusting
            // revalue.
            DialogResult = DialogResult.Cancel;
        }
        //改变语言
        private void changelanguage(int lg)
        {
            // Uses the same codes as lg; unknown codes fall back to English.
            switch (lg)  {
                case 1: language_simple(); break;//简体中文
                case 2: language_Traditional(); break;//繁體中文
                case 0: language_english(); break;//英文
                default: language_english(); break;
            }
        }
        //改变当前窗口语言-英文
        private void language_english()
        {
            // Only the fixed captions change here. The operand titles and units are set by Load
            // and by the command handlers.
            Text = "Command";
            label1.Text = "COM A：";
            label8.Text = "COM B：";
            label3.Text = "Target";
            label4.Text = "Operating A";
            label2.Text = "Operating B";
            button_确定.Text = "OK";
            button_取消.Text = "Cancel";
        }
        //改变当前窗口语言-简体
        private void language_simple()
        {
            Text = "指令";
            label1.Text = "指令A：";
            label8.Text = "指令B：";
            label3.Text = "目标";
            label4.Text = "操作码A";
            label2.Text = "操作码B";
            button_确定.Text = "确定";
            button_取消.Text = "取消";
        }
        //改变当前窗口语言-繁体
        private void language_Traditional()
        {
            Text = "指令";
            label1.Text = "指令A：";
            label8.Text = "指令B：";
            label3.Text = "目標";
            label4.Text = "操作碼A";
            label2.Text = "操作碼B";
            button_确定.Text = "確定";
            button_取消.Text = "取消";
        }
        /* 不选择任何选项的方法
        * 操作步骤：
        * 1、在MouseDown时在插入一个INDEX=0为null
        * 2、正常选择
        * 3、移除index=0
        */

        //tip:为null插入indexs
        private void comboBox_COMB_DropDown(object sender, EventArgs e)
        {
            // The index handler is detached so that inserting the blank item and shifting the
            // selection trigger no panel updates. The old index is saved for DropDownClosed to
            // compare against.
            comboBox_COMB.SelectedIndexChanged -= new EventHandler(comboBox_COMB_SelectedIndexChanged);
            int index = comboBox_COMB.SelectedIndex;
            comBIndexBeforeDrop = index;
            // The blank item at position 0 lets the user choose no command. It exists only while
            // the list is open.
            comboBox_COMB.Items.Insert(0, "");
            // Keeps the same item selected after the shift; for example, 3 (INTENSITY) becomes 4.
            // An empty selection, -1, becomes 0, the blank item.
            comboBox_COMB.SelectedIndex = index + 1;
            comboBox_COMB.SelectedIndexChanged += new EventHandler(comboBox_COMB_SelectedIndexChanged);
        }

        private void comboBox_COMB_DropDownClosed(object sender, EventArgs e)
        {
            // Undoes the insertion made on drop-down. Picking the blank item gives index 0, which
            // becomes -1 (no command), and any other item moves back down by one. The selection
            // has to be cleared before RemoveAt(0), because removing the selected item would
            // otherwise change the selection. The index handler runs only if the selection changed.
            int index = comboBox_COMB.SelectedIndex;
            comboBox_COMB.SelectedIndexChanged -= new EventHandler(comboBox_COMB_SelectedIndexChanged);
            comboBox_COMB.SelectedIndex = -1;
            comboBox_COMB.Items.RemoveAt(0);
            comboBox_COMB.SelectedIndex = index - 1;
            comboBox_COMB.SelectedIndexChanged += new EventHandler(comboBox_COMB_SelectedIndexChanged);
            // For example, opened on 3 and closed on INTENSITY gives 4, back to 3, which equals
            // the saved value, so no update runs. Choosing the blank when opened on 3 gives -1,
            // and the handler then disables operand B.
            if (index - 1 != comBIndexBeforeDrop)
                comboBox_COMB_SelectedIndexChanged(comboBox_COMB, EventArgs.Empty);
        }
    }
}
