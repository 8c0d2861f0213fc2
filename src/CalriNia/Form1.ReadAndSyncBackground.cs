/*
 * Moves LCD layout data between the editor and the connected device through the usb* helpers. It
 * reads the screen background and single buttons (image plus command bytes) back into the layout
 * store contorl, and it pushes the whole layout to the device after checking it. Each read selects
 * a device slot with usbseteditnum, asks for location and size, then fetches pixel data that must
 * hold exactly two bytes per pixel before it becomes a bitmap saved under the temp path. The sync
 * menu handler checks the layout, counts every packet to scale the progress bar, disables the even
 * slots 2..80, then sends background, clock and buttons in that order, stopping at the first
 * failure. Buttons in contorl are addressed as lcdbuttonname plus 1..count, and readbutton keeps
 * that scheme by naming each new button count+1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using LCDpingbianji;
using Microsoft.VisualBasic;

namespace CalriNia
{
	public partial class Form1 : Form
	{
		#region 从设备读取按键背景的方法
		/// <summary>
		/// Reads one button back from device slot anjianindex. The steps run in order, and each
		/// runs only if the previous one succeeded: slot selection, location and size, image size,
		/// packet count, then pixel data. Any failure returns false, and this method shows a
		/// message only for a pixel-length mismatch (error 18). On success the image is saved as
		/// temppath\anjianindex, and the button is appended to contorl with its command bytes from
		/// usbgetsenddata.
		/// </summary>
		private bool readbutton(byte anjianindex, string temppath)
		{
			Point p1;
			Size s1;
			int num;
			if (usbseteditnum(anjianindex))
			{
				if (usbgetlocationandsize(out p1, out s1, false))
				{
					struct_LCD_button lcdb = struct_LCD_buttoninit();
					lcdb.size = s1;
					lcdb.location = p1;
					if (usbgetimagequantity(s1))
					{
						if (usbgetimagebagquantity(out num))
						{
							//读图片数据
							byte[] backimage;
							if (usbgetimagedata(s1, num, 0, out backimage))
							{
								// Requires two bytes per pixel; for example a 100x50 button must
								// return exactly 10000 bytes, otherwise the data is rejected.
								if (s1.Width * s1.Height * 2 == backimage.Count())
								{
									Bitmap back = byte565toimage(s1, backimage);
									// The file is written with forward slashes, but
									// image_path_back keeps the backslash form of the same path.
									back.Save((temppath + @"\" + anjianindex).Replace('\\', '/'));
									lcdb.image_path_back = temppath + @"\" + anjianindex;
									byte[] sendData;
									if (usbgetsenddata(anjianindex, out sendData))
									{

										lcdb.com = sendData;
										lcdb.name = lcdbuttonname;
										// Appending as count+1 keeps button names contiguous from
										// 1, which the sync handler relies on when it reads
										// buttons as lcdbuttonname + (i + 1).
										lcdb.name += (contorl.countlcdbutton() + 1).ToString();
										// Slot numbers are even and start at 2, so slot 2 maps to
										// buttonindex 0 and slot 4 to 1. The sync handler disables
										// the same even slots 2..80.
										lcdb.buttonindex = (byte)(anjianindex / 2 - 1);
										contorl.writelcdbutton(lcdb);
										return true;
									}
								}
								else
								{
									string n;
									switch (cureentlanguage)
									{
										case 1:
											n = "数据长度错误，请重试。";
											break;
										case 2:
											n = "數據長度錯誤，請重試。";
											break;
										case 0:
											n = "Data more or less than requirement, please try again.";
											break;
										default:
											n = "Data more or less than requirement, please try again.";
											break;
									}
									selfmessagebox s = new selfmessagebox(n + errorstr + "18)");
									s.ShowDialog();
									s.Dispose();
								}
							}
						}
					}
				}
			}
			return false;
		} 
		#endregion

		#region 从设备读取背景
		/// <summary>
		/// Reads the screen background from device slot 0. The size the device reports is stored in
		/// contorl before the image is fetched, so that size stays set even if a later step fails.
		/// The pixel data must be two bytes per pixel (error 19 otherwise); the bitmap is saved and
		/// registered as the layout's background.
		/// </summary>
		private bool readbackimage(string temppath)
		{
			if (usbgetstate())
			{
				if (usbseteditnum(0))
				{
					Point p1;
					Size s1;
					if (usbgetlocationandsize(out p1, out s1, true))
					{
						//写虚拟键盘信息文件
						contorl.writelcdsize(s1);

						//返回图片数据的个数
						if (usbgetimagequantity(s1))
						{
							int num;
							if (usbgetimagebagquantity(out num))
							{
								byte[] backimage;
								if (usbgetimagedata(s1, num, 0, out backimage))
								{
									//检验数据
									if (s1.Width * s1.Height * 2 == backimage.Count())
									{
										Bitmap back = byte565toimage(s1, backimage);
										// Bitmap.Save does not create folders, so the backimage
										// subfolder under temppath must already exist.
										back.Save((temppath + @"\backimage\272480").Replace('\\', '/'));

										//添加属性
										contorl.writelcdback(temppath + @"\backimage\272480");
										back.Dispose();
										return true;
									}
									else
									{
										string n;
										switch (cureentlanguage)
										{
											case 1:
												n = "数据长度错误，请重试。";
												break;
											case 2:
												n = "數據長度錯誤，請重試。";
												break;
											case 0:
												n = "Data more or less than requirement, please try again.";
												break;
											default:
												n = "Data more or less than requirement, please try again.";
												break;
										}
										selfmessagebox s = new selfmessagebox(n + errorstr + "19)");
										s.ShowDialog();
										s.Dispose();
									}
								}
							}
						}
					}
				}
			}


			return false;
		}
		#endregion


		#region 删除背景菜单
		/// <summary>
		/// 删除背景菜单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void 删除背景ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clears the stored background, repaints panel_LCD white, drops every clock and
			// removes every button panel. The border colour is reapplied at the end, once the
			// buttons have been refreshed.
			contorl.deletelcdback();
			BackgroundImagepath = "";

			// brackgroudimage keeps this white canvas, which the timer handler later crops for
			// control backgrounds; the panel gets a separate copy.
			brackgroudimage = new Bitmap(panel_LCD.Size.Width, panel_LCD.Size.Height);
			//背景清屏
			Graphics gr;
			gr = Graphics.FromImage(brackgroudimage);
			//用白色清空 不能使用Color.Transparent
			gr.Clear(Color.FromArgb(255, 255, 255, 255));

			gr.Dispose();
			//写入背景
			panel_LCD.BackgroundImage = new Bitmap(brackgroudimage, brackgroudimage.Size);

			//清除显示时间
			list_LCD_time.Clear();
			refreshlcdtime();

			for (int i = 0; i < panel_LCD.Controls.Count; i++)
			{
				int result;
				// A control counts as a button only if its name is lcdbuttonname followed by an
				// integer whose ToString round-trips exactly. For example, lcdbuttonname + "3" is
				// removed, but lcdbuttonname + "03" parses to 3, fails the comparison and stays.
				if (int.TryParse(panel_LCD.Controls[i].Name.Replace(lcdbuttonname, ""), out result))
				{
					if (panel_LCD.Controls[i].Name == lcdbuttonname + result.ToString())
					{
						panel_LCD.Controls.Remove(panel_LCD.Controls[panel_LCD.Controls[i].Name]);
						// Removal shifts later controls down by one, so the index steps back to
						// visit the control that moved into position i.
						i--;
					}
				}
			}
			refreshlcdbutton();
			bordercolorchange(bordercolor);
		}
		#endregion

		#region panel_LCD放大缩小事件
		private void panel_LCD_SizeChanged(object sender, EventArgs e)
		{

			// Any resize is undone by restoring staticpanel_LCDSize. Assigning the size the panel
			// already has does not raise SizeChanged again, so this does not recurse.
			panel_LCD.Size = staticpanel_LCDSize;
			lcdfenbianlv();

			//保存大小
			contorl.writelcdsize(panel_LCD.Size);

		}
		#endregion

		#region 同步背景
		/// <summary>
		/// 同步背景方法
		/// </summary>
		/// <param name="anjianindex">按键索引</param>
		/// <param name="panel_LCDSize">背景的尺寸</param>
		/// <param name="alltimes">总进度量 alltimes = attach(1) + anjiandu + time + back + anjiatupian;</param>
		/// <param name="inittimes">要更新的进度量</param>
		/// <returns></returns>
		private bool tongbubeijing(byte anjianindex, Size panel_LCDSize, int alltimes, ref int inittimes)
		{
			//选中按键
			if (usbgetstate())
			{
				// Sends the image for slot anjianindex (0 is the screen background), placed at the
				// origin and covering the whole panel. Each step runs only if the previous one
				// succeeded. usbsetbackimage advances inittimes toward alltimes for the progress
				// bar, and the first failing step returns false.
				if (usbseteditnum(anjianindex))
				{
					byte[] currCMD;
					if (usbsetlocationandsize(new Point(0, 0), panel_LCDSize, 0, 0, out currCMD))
					{
						if (usbsetimagequantity(panel_LCDSize, 0, 0))
						{
							if (usbsetimagebagquantity())
							{
								//发送背景数据
								if (usbsetbackimage(panel_LCDSize, alltimes, ref inittimes))
								{

									return true;


								}
							}
						}
					}
				}
			}
			return false;
		}
		#endregion
		/// <summary>
		/// 计算图片发送包的数量
		/// </summary>
		/// <param name="s0"></param>
		/// <returns></returns>
		private int datacount(Size s0, int length, int beishu)
		{
			// Packets needed for an image of s0 at two bytes per pixel, repeated beishu times,
			// rounded up. For example, 10x10 with beishu 3 and length 64 gives 600 bytes, 9.375
			// packets, so 10. The product is formed in int before the conversion to double.
			return (int)Math.Ceiling((Double)((Double)(s0.Width * s0.Height * beishu * 2) / (Double)length));
		}

		#region 检测控件是否互相重叠
		/// <summary>
		/// 检测控件是否互相重叠
		/// </summary>
		/// <returns></returns>
		private bool findalloverlap()
		{
			// Tests each unordered pair of panel_LCD controls once, since j starts after i. It
			// stops at the first overlapping pair, reports the smaller X and smaller Y of the two
			// in error 20 and returns true; false means no pair overlapped.
			for (int i = 0; i < panel_LCD.Controls.Count; i++)
			{
				for (int j = i + 1; j < panel_LCD.Controls.Count; j++)
				{
					if (findoverlap(panel_LCD.Controls[i].Location, panel_LCD.Controls[j].Location,
					   panel_LCD.Controls[i].Size, panel_LCD.Controls[j].Size))
					{
						int xx;
						int yy;
						if (panel_LCD.Controls[i].Location.X > panel_LCD.Controls[j].Location.X)
						{
							xx = panel_LCD.Controls[j].Location.X;
						}
						else
						{
							xx = panel_LCD.Controls[i].Location.X;
						}
						int totalWidth;
						int totalHeight;
						if (panel_LCD.Controls[i].Location.X + panel_LCD.Controls[i].Width >
						panel_LCD.Controls[j].Location.X + panel_LCD.Controls[j].Width)
						{
							totalWidth = panel_LCD.Controls[i].Location.X + panel_LCD.Controls[i].Width;
						}
						else
						{
							totalWidth = panel_LCD.Controls[j].Location.X + panel_LCD.Controls[j].Width;
						}

						if (panel_LCD.Controls[i].Location.Y > panel_LCD.Controls[j].Location.Y)
						{
							yy = panel_LCD.Controls[j].Location.Y;
						}
						else
						{
							yy = panel_LCD.Controls[i].Location.Y;
						}
						if (panel_LCD.Controls[i].Location.Y + panel_LCD.Controls[i].Height >
						panel_LCD.Controls[j].Location.Y + panel_LCD.Controls[j].Height)
						{
							totalHeight = panel_LCD.Controls[i].Location.Y + panel_LCD.Controls[i].Height;
						}
						else
						{
							totalHeight = panel_LCD.Controls[j].Location.Y + panel_LCD.Controls[j].Height;
						}
						string cuowu;
						switch (cureentlanguage)
						{
							case 1: cuowu = "（" + xx.ToString() + "，" + yy.ToString() + "）处存在重叠。";
								break;
							case 2:
								cuowu = "（" + xx.ToString() + "，" + yy.ToString() + "）處存在重疊。";
								break;
							case 0:
								cuowu = "Overlap(" + xx.ToString() + "，" + yy.ToString() + ").";
								break;
							default:
								cuowu = "Overlap(" + xx.ToString() + "，" + yy.ToString() + ").";
								break;
						}
						selfmessagebox s = new selfmessagebox(cuowu + errorstr + "20)");
						s.ShowDialog();
						s.Dispose();
						return true;
					}
				}
			}
			return false;
		} 
		#endregion

		/// <summary>
		/// 同步菜单 先费时验证 再发送
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void 同步ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			selfmessagebox s;
			string strs;
			string n;
			Size panelsize = panel_LCD.Size;

			// These checks run in this order, and each one ends the sync with its own message:
			// overlapping controls, buttons without an instruction, panel area over 131072, any
			// button area over 32768, and a clock count other than one.
			if (findalloverlap())
			{
				//检测控件之间是否重叠
				return;
			}
			//检测控件是否都设置了指令
			if (check_instruction(out strs))
			{
				switch (cureentlanguage)
				{
					case 1:
						n = "以下按键未设置指令：" + '\n' + strs;
						break;
					case 2:
						n = "以下按鍵未設置指令：" + '\n' + strs;
						break;
					case 0:
						n = "The following buttons do not set the instruction：" + '\n' + strs;
						break;
					default:
						n = "The following buttons do not set the instruction：" + '\n' + strs;
						break;
				}
				s = new selfmessagebox(n + '\n' + errorstr + "208)");
				s.ShowDialog();
				s.Dispose();
				return;
			}
			//检查背景图长和宽的乘积
			if (panelsize.Height * panelsize.Width > 131072)
			{
				switch (cureentlanguage)
				{
					case 1:
						n = "背景图长、宽乘积不能超出" + 131072U.ToString() + "。";
						break;
					case 2:
						n = "背景圖長、寬乘積不能超出" + 131072U.ToString() + "。";
						break;
					case 0:
						n = "The background image long and wide product cannot exceed " + 131072U.ToString() + ".";
						break;
					default:
						n = "The background image long and wide product cannot exceed " + 131072U.ToString() + ".";
						break;
				}
				s = new selfmessagebox(n + errorstr + "21)");
				s.ShowDialog();
				s.Dispose();
				return;
			}
			//检查按键长和宽乘积的大小
			for (int i = 0; i < contorl.countlcdbutton(); i++)
			{
				struct_LCD_button lcdButton1 = contorl.readlcdbutton(lcdbuttonname + (i + 1).ToString());
				if (lcdButton1.size.Height * lcdButton1.size.Width > 32768)
				{
					//如果按键的长*宽 大于32768 返回错误
					switch (cureentlanguage)
					{
						case 1:
							n = "按鍵长、宽乘积不能超出" + 32768U.ToString() + "。";
							break;
						case 2:
							n = "按鍵長、寬乘積不能超出" + 32768U.ToString() + "。";
							break;
						case 0:
							n = "The product of the key length and the width can not exceed " + 32768U.ToString() + ".";
							break;
						default:
							n = "The product of the key length and the width can not exceed " + 32768U.ToString() + ".";
							break;
					}
					s = new selfmessagebox(n + errorstr + "22)");
					s.ShowDialog();
					s.Dispose();
					return;
				}
			}

			//背景时钟必须是一个
			if (list_LCD_time.Count != 1)
			{
				// The test is for exactly one clock, so an empty clock list is also rejected here,
				// before list_LCD_time[0] is read below.
				switch (cureentlanguage)
				{
					case 1:
						n = "时钟不能多于1个。";
						break;
					case 2:
						n = "時鐘不能多於1個。";
						break;
					case 0:
						n = "Clock can't more than one.";
						break;
					default:
						n = "Clock can't more than one.";
						break;
				}
				s = new selfmessagebox(n + errorstr + "23)");
				s.ShowDialog();
				s.Dispose();
				return;
			}
			int backpackagenum;//背景包的数量
			int padding;//距边框的距离
			int padding2;//填充距离
			int paddingwidth;//横向增加的长度
			int paddingheight;//纵向增加的长度
			int lcdtimepackagenum;//时间包的数量
			Color color;
			int bigtimescale;// 0 表示正常 1 表示扩大一倍
			int count;//所有要发送包的数量
			int comnum;//已发送的包数量

			//背景包数量
			backpackagenum = datacount(panelsize, IMAGEBAGLENGTH, 1);
			// color is a snapshot of bordercolor. A non-zero alpha enlarges every clock and button
			// image by the padding computed below; zero alpha means no padding.
			color = bordercolor;

			#region 放时间包数量
			//放时间包数量
			switch (((struct_LCD_time)list_LCD_time[0]).size.Width.ToString() +
				"," +
				((struct_LCD_time)list_LCD_time[0]).size.Height.ToString())
			{
				// Only a 272x84 clock is accepted, and it selects scale 1; any other size ends the
				// sync with error 24.
				case "272,84":
					bigtimescale = 1;
					break;
				default:
					switch (cureentlanguage)
					{
						case 1:
							n = "时间不符合标准尺寸。";
							break;
						case 2:
							n = "時間不符合標準尺寸。";
							break;
						case 0:
							n = "The size of the time are not up to the standard.";
							break;
						default:
							n = "The size of the time are not up to the standard.";
							break;
					}
					s = new selfmessagebox(n + errorstr + "24)");
					s.ShowDialog();
					s.Dispose();
					return;
			}
			// Fills pictimemembersize with the sizes of the clock's part images for the chosen
			// scale. The packet count below uses the padded clock area plus entries 0..17, each
			// with its own repeat factor; the last three are counted in IMAGEBAGLENGTH packets
			// rather than TIMEIMAGEBAGLENGTH.
			setpictimemembersizeabdloc(bigtimescale, out pictimemembersize, out pictimememberstart);

			// Horizontal padding works per side. The right side gets 2 pixels unless that would
			// pass the panel edge, in which case it gets only the space left. The left side gets 2
			// unless X < 2, in which case it gets X (or 0). For example, X = 1 and width 272 on a
			// 480-wide panel give right 2 and left 1, so paddingwidth is 3. The vertical pass
			// repeats this with Y and height.
			if (color.A != 0)
			{
				//检查是否超出范围
				if (((struct_LCD_time)list_LCD_time[0]).size.Width + ((struct_LCD_time)list_LCD_time[0]).location.X + 2 > panelsize.Width)
				{
					padding = (panelsize.Width - ((struct_LCD_time)list_LCD_time[0]).size.Width) - ((struct_LCD_time)list_LCD_time[0]).location.X;
				}
				else
				{
					padding = 2;
				}
				if (((struct_LCD_time)list_LCD_time[0]).location.X - 4 + 2 < 0)
				{
					if (((struct_LCD_time)list_LCD_time[0]).location.X > 0)
						padding2 = ((struct_LCD_time)list_LCD_time[0]).location.X;
					else
						padding2 = 0;
				}
				else
				{
					padding2 = 2;
				}
				//横向
				paddingwidth = padding2 + padding;
				//纵向
				if (((struct_LCD_time)list_LCD_time[0]).size.Height + ((struct_LCD_time)list_LCD_time[0]).location.Y + 2 > panelsize.Height)
				{
					padding = (panelsize.Height - ((struct_LCD_time)list_LCD_time[0]).size.Height) - ((struct_LCD_time)list_LCD_time[0]).location.Y;
				}
				else
				{
					padding = 2;
				}
				if (((struct_LCD_time)list_LCD_time[0]).location.Y - 4 + 2 < 0)
				{
					if (((struct_LCD_time)list_LCD_time[0]).location.Y > 0)
						padding2 = ((struct_LCD_time)list_LCD_time[0]).location.Y;
					else
						padding2 = 0;
				}
				else
				{
					padding2 = 2;
				}
				paddingheight = padding2 + padding;
			}
			else
			{
				paddingheight = 0;
				paddingwidth = 0;
			}
			//时间数量
			lcdtimepackagenum = datacount(new Size(((struct_LCD_time)list_LCD_time[0]).size.Width + paddingwidth, ((struct_LCD_time)list_LCD_time[0]).size.Height + paddingheight), TIMEIMAGEBAGLENGTH, 1) +
			datacount(pictimemembersize[0], TIMEIMAGEBAGLENGTH, 3) + //秒钟标识  
			datacount(pictimemembersize[1], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //秒钟图片
			datacount(pictimemembersize[2], TIMEIMAGEBAGLENGTH, 1) + //分钟标识
			datacount(pictimemembersize[3], TIMEIMAGEBAGLENGTH, 6) + //小时标识
			datacount(pictimemembersize[4], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //小时符号左 
			datacount(pictimemembersize[5], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //小时符号右
			datacount(pictimemembersize[6], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //小时标号
			datacount(pictimemembersize[7], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //小时冒号左
			datacount(pictimemembersize[8], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //小时冒号右
			datacount(pictimemembersize[9], TIMEIMAGEBAGLENGTH, 2) + //日的标识
			datacount(pictimemembersize[10], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //日的符号
			datacount(pictimemembersize[11], TIMEIMAGEBAGLENGTH, 1) + //月的标记
			datacount(pictimemembersize[12], TIMEIMAGEBAGLENGTH, 4) + //带月的标识
			datacount(pictimemembersize[13], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + //月的符号
			datacount(pictimemembersize[14], TIMEIMAGEBAGLENGTH, 7) + //年的标识
			datacount(pictimemembersize[15], IMAGEBAGLENGTH, 1) + //sysicon.bmp的标识
			datacount(pictimemembersize[16], IMAGEBAGLENGTH, 1) + //计算图表 smallicon
			datacount(pictimemembersize[17], IMAGEBAGLENGTH, 1);//烧录图片标识
			#endregion

			#region 放按键的数量
			//放按键的数量
			comnum = 0;
			//放按键的数量
			for (int i = 0; i < contorl.countlcdbutton(); i++)
			{
				// Each button is padded the same way as the clock, and its padded area must still
				// fit 32768 (error 25). This is stricter than the unpadded check above: a 180x180
				// button is 32400, but with 4 pixels added each way it becomes 184x184 = 33856 and
				// fails. Each button then adds twice the packets of its padded image.
				struct_LCD_button lcdButton1 = contorl.readlcdbutton(lcdbuttonname + (i + 1).ToString());

				if (color.A != 0)
				{
					//检查是否超出范围
					if (lcdButton1.size.Width + lcdButton1.location.X + 2 > panelsize.Width)
					{
						padding = (panelsize.Width - lcdButton1.size.Width) - lcdButton1.location.X;
					}
					else
					{
						padding = 2;
					}
					if (lcdButton1.location.X - 4 + 2 < 0)
					{
						if (lcdButton1.location.X > 0)
							padding2 = lcdButton1.location.X;
						else
							padding2 = 0;
					}
					else
					{
						padding2 = 2;
					}
					//长
					paddingwidth = padding2 + padding;
					//宽
					if (lcdButton1.size.Height + lcdButton1.location.Y + 2 > panelsize.Height)
					{
						padding = (panelsize.Height - lcdButton1.size.Height) - lcdButton1.location.Y;
					}
					else
					{
						padding = 2;
					}
					if (lcdButton1.location.Y - 4 + 2 < 0)
					{
						if (lcdButton1.location.Y > 0)
							padding2 = lcdButton1.location.Y;
						else
							padding2 = 0;
					}
					else
					{
						padding2 = 2;
					}
					paddingheight = padding2 + padding;
				}
				else
				{
					paddingheight = 0;
					paddingwidth = 0;
				}
				if ((lcdButton1.size.Height + paddingheight) * (lcdButton1.size.Width + paddingwidth)
				> 32768)
				{
					//如果按键的长*宽 大于32768 返回错误
					switch (cureentlanguage)
					{
						case 1:
							n = "按鍵长、宽乘积不能超出" + 32768U.ToString() + "。";
							break;
						case 2:
							n = "按鍵長、寬乘積不能超出" + 32768U.ToString() + "。";
							break;
						case 0:
							n = "The product of the key length and the width can not exceed " + 32768U.ToString() + ".";
							break;
						default:
							n = "The product of the key length and the width can not exceed " + 32768U.ToString() + ".";
							break;
					}
					s = new selfmessagebox(n + errorstr + "25)");
					s.ShowDialog();
					s.Dispose();
					return;
				}
				//包数*2 一个长度图片，一个宽带图片，
				comnum += 2 * datacount(new Size(lcdButton1.size.Width + paddingwidth, lcdButton1.size.Height + paddingheight), IMAGEBAGLENGTH, 1);
			}
			#endregion

			//所有包数量相加
			count = backpackagenum + lcdtimepackagenum + comnum + 40;
			//已发送包数 置0
			comnum = 0;
			//配置通道使能 屏蔽按键
			if (usbgetstate())
			{
				// count sums the background, clock and button packets plus one step for each of
				// the 40 slots disabled here, so the bar already moves in this loop. comnum has
				// just been reset and now counts completed steps.
				for (int i2 = 0; i2 < 40; i2++)
				{
					// Slots 2, 4, ..., 80 are selected and disabled one by one. A failure to
					// select (error 27) or to disable (error 26) stops the sync and resets the
					// progress bar.
					if (usbseteditnum((byte)(i2 * 2 + 2)))
					{
						if (usbsetbuttonenable((byte)(i2 * 2 + 2), false))
						{
							// DoEvents lets the form handle pending messages between device calls,
							// because this click handler runs on the UI thread.
							System.Windows.Forms.Application.DoEvents();
							comnum++;
							int thistimecomnum;

							if (comnum == count)
							{
								thistimecomnum = this.toolStripProgressBar_发送进度.Minimum;
								//刷新进度条
							}
							else
							{
								// Progress is comnum scaled to the bar's Maximum, multiplied
								// before the integer division. For example, step 10 of 200 on a
								// 0..100 bar gives 5. Reaching count sets Minimum instead.
								thistimecomnum = comnum * this.toolStripProgressBar_发送进度.Maximum / count;
								//刷新进度条
							}
							backgroundWorker_jingdu.RunWorkerAsync(thistimecomnum);
						}
						else
						{
							switch (cureentlanguage)
							{
								case 1:
									n = "删除按键失败。";
									break;
								case 2:
									n = "刪除按鍵失敗。";
									break;
								case 0:
									n = "Failure!";
									break;
								default:
									n = "Failure!";
									break;
							}
							s = new selfmessagebox(n + errorstr + "26)");
							s.ShowDialog();
							s.Dispose();
							this.toolStripProgressBar_发送进度.Value = this.toolStripProgressBar_发送进度.Minimum;
							return;
						}
					}
					else
					{
						switch (cureentlanguage)
						{
							case 1:
								n = "删除按键失败。";
								break;
							case 2:
								n = "刪除按鍵失敗。";
								break;
							case 0:
								n = "Failure!";
								break;
							default:
								n = "Failure!";
								break;
						}
						s = new selfmessagebox(n + errorstr + "27)");
						s.ShowDialog();
						s.Dispose();
						this.toolStripProgressBar_发送进度.Value = this.toolStripProgressBar_发送进度.Minimum;
						return;
					}
				}

			}
			else
			{
				// Without a device connection, nothing is sent and error 28 is shown.
				switch (cureentlanguage)
				{
					case 1:
						n = "同步按键失败。";
						break;
					case 2:
						n = "同步按鍵失敗。";
						break;
					case 0:
						n = "Failure!";
						break;
					default:
						n = "Failure!";
						break;
				}
				s = new selfmessagebox(n + errorstr + "28)");
				s.ShowDialog();
				s.Dispose();
				this.toolStripProgressBar_发送进度.Value = this.toolStripProgressBar_发送进度.Minimum;
				return;
			}
			//同步背景
			if (tongbubeijing(0, panelsize, count, ref comnum))
			{
				//同步时间
				if (tongbushijian(((struct_LCD_time)list_LCD_time[0]).name, ((struct_LCD_time)list_LCD_time[0]).location,
					((struct_LCD_time)list_LCD_time[0]).size, bordercolor, count, ref comnum))
				{
					//同步按键
					for (int i = 0; i < contorl.countlcdbutton(); i++)
					{
						// Buttons are sent in contorl order after the background and clock. All
						// three stages share count and comnum, so the bar continues across them.
						// The first button that fails ends the sync with error 29.
						struct_LCD_button lcdButton1 = contorl.readlcdbutton(lcdbuttonname + (i + 1).ToString());
						string name = lcdButton1.name;
						Size size = lcdButton1.size;
						Point location = lcdButton1.location;
						int buttonindex = lcdButton1.buttonindex;
						if (tongbuanjiang(color, size, panelsize, location, buttonindex, name, count, ref comnum))
						{
						}
						else
						{
							switch (cureentlanguage)
							{
								case 1:
									n = "同步按键失败。";
									break;
								case 2:
									n = "同步按鍵失敗。";
									break;
								case 0:
									n = "Failure!";
									break;
								default:
									n = "Failure!";
									break;
							}
							s = new selfmessagebox(n + errorstr + "29)");
							s.ShowDialog();
							s.Dispose();
							this.toolStripProgressBar_发送进度.Value = this.toolStripProgressBar_发送进度.Minimum;
							return;
						}

					}
				}
				else
				{
					switch (cureentlanguage)
					{
						case 1:
							n = "同步时间失败。";
							break;
						case 2:
							n = "同步時間失敗。";
							break;
						case 0:
							n = "Failure!";
							break;
						default:
							n = "Failure!";
							break;
					}
					s = new selfmessagebox(n + errorstr + "30)");
					s.ShowDialog();
					s.Dispose();
					this.toolStripProgressBar_发送进度.Value = this.toolStripProgressBar_发送进度.Minimum;
					return;
				}
			}
			else
			{
				switch (cureentlanguage)
				{
					case 1:
						n = "同步背景图失败。";
						break;
					case 2:
						n = "同步背景圖失敗。";
						break;
					case 0:
						n = "Failure!";
						break;
					default:
						n = "Failure!";
						break;
				}
				s = new selfmessagebox(n + errorstr + "31)");
				s.ShowDialog();
				s.Dispose();
				this.toolStripProgressBar_发送进度.Value = this.toolStripProgressBar_发送进度.Minimum;
				return;
			}
			//成功
			switch (cureentlanguage)
			{
				case 1:
					n = "同步成功！";
					break;
				case 2:
					n = "同步成功";
					break;
				case 0:
					n = "Successful";
					break;
				default:
					n = "Successful";
					break;
			}
			// The success message appears only after the background, the clock and every button
			// returned true; the bar is then reset, as on each failure path.
			s = new selfmessagebox(n);
			s.ShowDialog();
			s.Dispose();
			this.toolStripProgressBar_发送进度.Value = this.toolStripProgressBar_发送进度.Minimum;
		}


		/// <summary>
		/// 调整按钮背景颜色方法
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timer_selectanjian_Tick(object sender, EventArgs e)
		{
			// Runs once per enabling, since it switches its own timer off. When changesizeenable
			// is set and select_anjianisOK is true, color_beijingse is applied to every named
			// control in list_beijingse. Whenever changesizeenable is set, the selection border
			// and "cb" child are stripped from those controls and the list is emptied.
			if (Form1.changesizeenable)
			{
				//初始化定时器
				timer_selectanjian.Enabled = false;
				if (Form1.select_anjianisOK)
				{
					//读取控件背景的颜色
					Color a = Form1.color_beijingse;

					for (int i = 0; i < Form1.list_beijingse.Count; i++)
					{
						string data = (string)Form1.list_beijingse[i];
						// Strips both name prefixes to get the suffix, then removes that suffix
						// from the name, so only a button name reduces to lcdbuttonname. For
						// example, lcdbuttonname + "3" gives suffix "3" and leaves lcdbuttonname,
						// while a clock name leaves the clock prefix instead.
						if (data.Replace(data.Replace(Form1.lcdbuttonname, "").Replace(Form1.lcdtimename, ""), "") == Form1.lcdbuttonname)
						{
							//是按键
							//改变xml 一般按键背景色 按下按键背景色
							struct_LCD_button struct_LCD_button1 = contorl.readlcdbutton(data);
							struct_LCD_button1.backcolor = a;
							// The new colour is stored in contorl before the preview is redrawn.
							contorl.writelcdbutton(struct_LCD_button1);
							//改变文件  外加粗
							System.IO.FileStream fs = new FileStream(tempsavefloder + @"\" + struct_LCD_button1.name + struct_LCD_button1.image_path_back, FileMode.Open);
							Bitmap backnotenter = new Bitmap(fs);

							//选中
							btpar btPar1 = new btpar();
							btPar1.panelname = struct_LCD_button1.name;
							// The thread gets its own copies of brackgroudimage and the button
							// images, and the source bitmaps and stream are closed before it
							// starts.
							btPar1.brackimage = new Bitmap(brackgroudimage);
							btPar1.backc = struct_LCD_button1.backcolor;
							btPar1.back = new Bitmap(backnotenter, struct_LCD_button1.size);
							backnotenter.Dispose();
							fs.Close();
							btPar1.back_size = struct_LCD_button1.size;
							btPar1.back_location = struct_LCD_button1.location;

							btPar1.enter_path = tempsavefloder + @"\" + struct_LCD_button1.name + struct_LCD_button1.tubiaopath;
							if (File.Exists(btPar1.enter_path))
							{
								FileStream rr = new FileStream(btPar1.enter_path, FileMode.Open);
								Bitmap enterfile = new Bitmap(rr);
								// Copying into a new Bitmap lets the file stream be closed while
								// the image stays usable.
								btPar1.enter = new Bitmap(enterfile);
								enterfile.Dispose();
								rr.Close();
							}
							else
							{
								btPar1.enter = null;
							}
							btPar1.selected_enter = true;
							btPar1.xishu = struct_LCD_button1.xishu;
							btPar1.text = struct_LCD_button1.text;
							btPar1.textcolor = struct_LCD_button1.text_color;
							btPar1.tubiaotext = struct_LCD_button1.text_Enter;
							btPar1.tubiaotext_color = struct_LCD_button1.text_Enter_color;
							btPar1.label2size = (labelTEXTsize)struct_LCD_button1.label2size;

							// The button preview is rendered on threadbt with btPar1, not on the
							// UI thread.
							Thread thread1 = new Thread(threadbt);
							thread1.Start(btPar1);

						}
						else
						{
							for (int j2 = 0; j2 < list_LCD_time.Count; j2++)
							{
								// Clocks are matched by exact name. A match updates backcolor in
								// list_LCD_time at the same position and in contorl, then repaints
								// that clock on this thread.
								if (data == ((struct_LCD_time)list_LCD_time[j2]).name)
								{
									//是时间

									struct_LCD_time struct_LCD_time1 = (struct_LCD_time)list_LCD_time[j2];
									struct_LCD_time1.backcolor = a;
									list_LCD_time.RemoveAt(j2);
									list_LCD_time.Insert(j2, struct_LCD_time1);
									contorl.writelcdtime(struct_LCD_time1);
									//改变文件  外加粗
									System.IO.FileStream fs = new FileStream(tempsavefloder + @"\" + struct_LCD_time1.name + struct_LCD_time1.image_path, FileMode.Open);
									Bitmap backnotenter1 = new Bitmap(fs);
									backnotenter1 = new Bitmap(backnotenter1, struct_LCD_time1.size);
									fs.Close();
									//画背景色框
									if (struct_LCD_time1.backcolor.A != 0)
									{
										Bitmap newback_1 = new Bitmap(struct_LCD_time1.size.Width, struct_LCD_time1.size.Height);
										Graphics gr = Graphics.FromImage(newback_1);
										gr.Clear(struct_LCD_time1.backcolor);
										backnotenter1 = hechengtupian(newback_1, backnotenter1, struct_LCD_time1.size, struct_LCD_time1.size, new Point(0, 0));

										gr.Dispose();
										newback_1.Dispose();
									}
									//裁剪需要的背景
									Bitmap partback_1 = GetPart(brackgroudimage, 0, 0, struct_LCD_time1.size.Width,
									   struct_LCD_time1.size.Height, struct_LCD_time1.location.X, struct_LCD_time1.location.Y);
									//不规则控件拼接
									backnotenter1 = hechengtupian(partback_1, backnotenter1, struct_LCD_time1.size, struct_LCD_time1.size, new Point(0, 0));
									partback_1.Dispose();

									// The composed image replaces that clock control's background.
									panel_LCD.Controls[struct_LCD_time1.name].BackgroundImage = backnotenter1;

								}
							}
						}
					}
				}
				for (int i = 0; i < list_beijingse.Count; i++)
				{
					string shujuku = (string)list_beijingse[i];
					if (!String.IsNullOrWhiteSpace(shujuku))
					{
						// The five size and location handlers are removed while the border is
						// turned off and any "cb" child is removed, and they are added back
						// afterwards. Removing before adding leaves each handler attached once if
						// it had been attached at most once before.
						if (panel_LCD.Controls.Find(shujuku, false).Count() > 0)
						{
							((Panel)panel_LCD.Controls[shujuku]).SizeChanged -= LCD_panel_SizeChanged;
							((Panel)panel_LCD.Controls[shujuku]).SizeChanged -= lcdbuttonsizechange;
							((Panel)panel_LCD.Controls[shujuku]).LocationChanged -= lcdbuttonsizechange;
							((Panel)panel_LCD.Controls[shujuku]).LocationChanged -= LCD_panel_LocationChanged;
							((Panel)panel_LCD.Controls[shujuku]).LocationChanged -= lcdbuttonsizechange2;

							((Panel)panel_LCD.Controls[shujuku]).BorderStyle = BorderStyle.None;
							if (((Panel)panel_LCD.Controls[shujuku]).Controls.Find("cb", false).Count() > 0)
							{
								((Panel)panel_LCD.Controls[shujuku]).Controls.RemoveByKey("cb");
							}

							((Panel)panel_LCD.Controls[shujuku]).SizeChanged += LCD_panel_SizeChanged;
							((Panel)panel_LCD.Controls[shujuku]).SizeChanged += lcdbuttonsizechange;
							((Panel)panel_LCD.Controls[shujuku]).LocationChanged += lcdbuttonsizechange;
							((Panel)panel_LCD.Controls[shujuku]).LocationChanged += LCD_panel_LocationChanged;
							((Panel)panel_LCD.Controls[shujuku]).LocationChanged += lcdbuttonsizechange2;
						}
					}

				}
				//清零
				list_beijingse.Clear();
			}
		}
	}
}
