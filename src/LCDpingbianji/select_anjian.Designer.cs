using CalriNia;
namespace LCDpingbianji
 
{
    
    public partial class select_anjian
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(select_anjian));
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_确定 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button_取消 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_确定
            // 
            this.button_确定.Location = new System.Drawing.Point(55, 65);
            this.button_确定.Name = "button_确定";
            this.button_确定.Size = new System.Drawing.Size(75, 23);
            this.button_确定.TabIndex = 0;
            this.button_确定.Text = "确定";
            this.button_确定.UseVisualStyleBackColor = true;
            this.button_确定.Click += new System.EventHandler(this.button_确定_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "请选择需要修改背景色的按键或时间";
            // 
            // button_取消
            // 
            this.button_取消.Location = new System.Drawing.Point(168, 65);
            this.button_取消.Name = "button_取消";
            this.button_取消.Size = new System.Drawing.Size(75, 23);
            this.button_取消.TabIndex = 2;
            this.button_取消.Text = "取消";
            this.button_取消.UseVisualStyleBackColor = true;
            this.button_取消.Click += new System.EventHandler(this.button_取消_Click);
            // 
            // select_anjian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 101);
            this.Controls.Add(this.button_取消);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_确定);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "select_anjian";
            this.Text = "选择按键或时间";
            this.Load += new System.EventHandler(this.select_anjian_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_确定;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_取消;
    }
}
