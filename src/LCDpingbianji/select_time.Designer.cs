using CalriNia;
namespace LCDpingbianji
{
    partial class select_time
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(select_time));
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.flowLayoutPanel_timelist = new System.Windows.Forms.FlowLayoutPanel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_More = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // flowLayoutPanel_timelist
            // 
            this.flowLayoutPanel_timelist.AutoScroll = true;
            this.flowLayoutPanel_timelist.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel_timelist.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel_timelist.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel_timelist.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel_timelist.Name = "flowLayoutPanel_timelist";
            this.flowLayoutPanel_timelist.Size = new System.Drawing.Size(574, 280);
            this.flowLayoutPanel_timelist.TabIndex = 0;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(289, 289);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(379, 289);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_More
            // 
            this.button_More.Location = new System.Drawing.Point(468, 289);
            this.button_More.Name = "button_More";
            this.button_More.Size = new System.Drawing.Size(75, 23);
            this.button_More.TabIndex = 3;
            this.button_More.Text = "更多...";
            this.button_More.UseVisualStyleBackColor = true;
            this.button_More.Click += new System.EventHandler(this.button_More_Click);
            // 
            // select_time
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(574, 324);
            this.Controls.Add(this.button_More);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.flowLayoutPanel_timelist);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(590, 362);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(590, 362);
            this.Name = "select_time";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择时钟模块";
            this.Load += new System.EventHandler(this.select_time_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_timelist;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_More;
    }
}
