namespace AeroGlass
{
partial class MAIN_Form
{
private System.ComponentModel.IContainer components = null;
private System.Windows.Forms.Panel GDImage_Ctrl_Template;
private System.Windows.Forms.GroupBox GROUP_Use;
private System.Windows.Forms.Label LIB_Use;
private System.Windows.Forms.Button BTN_Fit;
private System.Windows.Forms.CheckBox CHECK_Glue;
private System.Windows.Forms.StatusBar STATUS_Main;

protected override void Dispose(bool disposing)
    {
    if (disposing && (components != null))
       {
       components.Dispose();
       }
    base.Dispose(disposing);
    }

private void InitializeComponent()
    {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MAIN_Form));
    this.GDImage_Ctrl_Template = new System.Windows.Forms.Panel();
    this.GROUP_Use = new System.Windows.Forms.GroupBox();
    this.LIB_Use = new System.Windows.Forms.Label();
    this.BTN_Fit = new System.Windows.Forms.Button();
    this.CHECK_Glue = new System.Windows.Forms.CheckBox();
    this.STATUS_Main = new System.Windows.Forms.StatusBar();
    this.GROUP_Use.SuspendLayout();
    this.SuspendLayout();
    // 
    // GDImage_Ctrl_Template
    // 
    this.GDImage_Ctrl_Template.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
    this.GDImage_Ctrl_Template.Enabled = false;
    this.GDImage_Ctrl_Template.Location = new System.Drawing.Point(10, 10);
    this.GDImage_Ctrl_Template.Name = "GDImage_Ctrl_Template";
    this.GDImage_Ctrl_Template.Size = new System.Drawing.Size(576, 401);
    this.GDImage_Ctrl_Template.TabIndex = 24;
    this.GDImage_Ctrl_Template.Visible = false;
    // 
    // GROUP_Use
    // 
    this.GROUP_Use.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.GROUP_Use.BackColor = System.Drawing.Color.Transparent;
    this.GROUP_Use.Controls.Add(this.LIB_Use);
    this.GROUP_Use.Location = new System.Drawing.Point(597, 4);
    this.GROUP_Use.Margin = new System.Windows.Forms.Padding(0);
    this.GROUP_Use.Name = "GROUP_Use";
    this.GROUP_Use.Padding = new System.Windows.Forms.Padding(0);
    this.GROUP_Use.Size = new System.Drawing.Size(134, 319);
    this.GROUP_Use.TabIndex = 25;
    this.GROUP_Use.TabStop = false;
    // 
    // LIB_Use
    // 
    this.LIB_Use.BackColor = System.Drawing.Color.Transparent;
    this.LIB_Use.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LIB_Use.ForeColor = System.Drawing.Color.RoyalBlue;
    this.LIB_Use.Location = new System.Drawing.Point(4, 12);
    this.LIB_Use.Name = "LIB_Use";
    this.LIB_Use.Size = new System.Drawing.Size(126, 301);
    this.LIB_Use.TabIndex = 11;
    this.LIB_Use.Text = resources.GetString("LIB_Use.Text");
    this.LIB_Use.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
    // 
    // BTN_Fit
    // 
    this.BTN_Fit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
    this.BTN_Fit.Location = new System.Drawing.Point(597, 389);
    this.BTN_Fit.Name = "BTN_Fit";
    this.BTN_Fit.Size = new System.Drawing.Size(134, 22);
    this.BTN_Fit.TabIndex = 26;
    this.BTN_Fit.Text = "Fit sprites to glass";
    this.BTN_Fit.UseVisualStyleBackColor = true;
    this.BTN_Fit.Click += new System.EventHandler(this.BTN_Fit_Click);
    // 
    // CHECK_Glue
    // 
    this.CHECK_Glue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
    this.CHECK_Glue.AutoSize = true;
    this.CHECK_Glue.Location = new System.Drawing.Point(602, 362);
    this.CHECK_Glue.Name = "CHECK_Glue";
    this.CHECK_Glue.Size = new System.Drawing.Size(123, 17);
    this.CHECK_Glue.TabIndex = 28;
    this.CHECK_Glue.Text = "Glue sprites together";
    this.CHECK_Glue.UseVisualStyleBackColor = true;
    this.CHECK_Glue.CheckedChanged += new System.EventHandler(this.CHECK_Glue_CheckedChanged);
    // 
    // STATUS_Main
    // 
    this.STATUS_Main.Location = new System.Drawing.Point(0, 421);
    this.STATUS_Main.Name = "STATUS_Main";
    this.STATUS_Main.ShowPanels = true;
    this.STATUS_Main.Size = new System.Drawing.Size(740, 22);
    this.STATUS_Main.TabIndex = 29;
    // 
    // FORM_Main
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
    this.ClientSize = new System.Drawing.Size(740, 443);
    this.Controls.Add(this.STATUS_Main);
    this.Controls.Add(this.CHECK_Glue);
    this.Controls.Add(this.BTN_Fit);
    this.Controls.Add(this.GROUP_Use);
    this.Controls.Add(this.GDImage_Ctrl_Template);
    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    this.MinimumSize = new System.Drawing.Size(748, 477);
    this.Name = "FORM_Main";
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    this.Text = "AeroGlass";
    this.Resize += new System.EventHandler(this.FORM_Main_Resize);
    this.Shown += new System.EventHandler(this.FORM_Main_Resize);
    this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FORM_Main_Close);
    this.GROUP_Use.ResumeLayout(false);
    this.ResumeLayout(false);
    this.PerformLayout();
    }
}
}
