namespace ExtractVars {
    using System;
    
    
    public partial class ExtractVarsEditorControl {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.ListView listView1;
        
        private System.Windows.Forms.ColumnHeader colName;
        
        private System.Windows.Forms.GroupBox groupAreaDef;
        
        private System.Windows.Forms.NumericUpDown updLeft;
        
        private System.Windows.Forms.RadioButton rEntirePage;
        
        private System.Windows.Forms.RadioButton rArea;
        
        private System.Windows.Forms.Label label1;
        
        private System.Windows.Forms.Label label6;
        
        private System.Windows.Forms.Label label7;
        
        private System.Windows.Forms.NumericUpDown updHeight;
        
        private System.Windows.Forms.Label label4;
        
        private System.Windows.Forms.Label label5;
        
        private System.Windows.Forms.NumericUpDown updTop;
        
        private System.Windows.Forms.Label label3;
        
        private System.Windows.Forms.Label label2;
        
        private System.Windows.Forms.Label label8;
        
        private System.Windows.Forms.Label label9;
        
        private System.Windows.Forms.NumericUpDown updWidth;
        
        private System.Windows.Forms.TextBox txtStartDelimiter;
        
        private System.Windows.Forms.Label label10;
        
        private System.Windows.Forms.Label label11;
        
        private System.Windows.Forms.TextBox txtEndDelimiter;
        
        private System.Windows.Forms.Label label12;
        
        private System.Windows.Forms.Button btnNew;
        
        private System.Windows.Forms.Button btnRemove;
        
        private System.Windows.Forms.Panel panelProps;
        
        private System.Windows.Forms.Label label13;
        
        private System.Windows.Forms.Panel panelRange;
        
        private System.Windows.Forms.Label labelRange;
        
        private System.Windows.Forms.TextBox txtPageRange;
        
        private System.Windows.Forms.RadioButton rPageRange;
        
        private System.Windows.Forms.RadioButton rLastPage;
        
        private System.Windows.Forms.RadioButton rFirstPage;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractVarsEditorControl));
            this.listView1 = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.groupAreaDef = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.updWidth = new System.Windows.Forms.NumericUpDown();
            this.updHeight = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.updTop = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.updLeft = new System.Windows.Forms.NumericUpDown();
            this.rEntirePage = new System.Windows.Forms.RadioButton();
            this.rArea = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtStartDelimiter = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtEndDelimiter = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panelProps = new System.Windows.Forms.Panel();
            this.panelRange = new System.Windows.Forms.Panel();
            this.labelRange = new System.Windows.Forms.Label();
            this.txtPageRange = new System.Windows.Forms.TextBox();
            this.rPageRange = new System.Windows.Forms.RadioButton();
            this.rLastPage = new System.Windows.Forms.RadioButton();
            this.rFirstPage = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.groupAreaDef.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updLeft)).BeginInit();
            this.panelProps.SuspendLayout();
            this.panelRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.AccessibleDescription = null;
            this.listView1.AccessibleName = null;
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.BackgroundImage = null;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.colName});
            this.listView1.Font = null;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.LabelEdit = true;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView1_AfterLabelEdit);
            this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            // 
            // groupAreaDef
            // 
            this.groupAreaDef.AccessibleDescription = null;
            this.groupAreaDef.AccessibleName = null;
            resources.ApplyResources(this.groupAreaDef, "groupAreaDef");
            this.groupAreaDef.BackgroundImage = null;
            this.groupAreaDef.Controls.Add(this.label8);
            this.groupAreaDef.Controls.Add(this.label6);
            this.groupAreaDef.Controls.Add(this.label9);
            this.groupAreaDef.Controls.Add(this.label7);
            this.groupAreaDef.Controls.Add(this.updWidth);
            this.groupAreaDef.Controls.Add(this.updHeight);
            this.groupAreaDef.Controls.Add(this.label4);
            this.groupAreaDef.Controls.Add(this.label5);
            this.groupAreaDef.Controls.Add(this.updTop);
            this.groupAreaDef.Controls.Add(this.label3);
            this.groupAreaDef.Controls.Add(this.label2);
            this.groupAreaDef.Controls.Add(this.updLeft);
            this.groupAreaDef.Font = null;
            this.groupAreaDef.Name = "groupAreaDef";
            this.groupAreaDef.TabStop = false;
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.Name = "label9";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // updWidth
            // 
            this.updWidth.AccessibleDescription = null;
            this.updWidth.AccessibleName = null;
            resources.ApplyResources(this.updWidth, "updWidth");
            this.updWidth.Font = null;
            this.updWidth.Maximum = new decimal(new int[] {
                        400,
                        0,
                        0,
                        0});
            this.updWidth.Name = "updWidth";
            this.updWidth.ValueChanged += new System.EventHandler(this.updLeft_ValueChanged);
            // 
            // updHeight
            // 
            this.updHeight.AccessibleDescription = null;
            this.updHeight.AccessibleName = null;
            resources.ApplyResources(this.updHeight, "updHeight");
            this.updHeight.Font = null;
            this.updHeight.Maximum = new decimal(new int[] {
                        400,
                        0,
                        0,
                        0});
            this.updHeight.Name = "updHeight";
            this.updHeight.ValueChanged += new System.EventHandler(this.updLeft_ValueChanged);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // updTop
            // 
            this.updTop.AccessibleDescription = null;
            this.updTop.AccessibleName = null;
            resources.ApplyResources(this.updTop, "updTop");
            this.updTop.Font = null;
            this.updTop.Maximum = new decimal(new int[] {
                        400,
                        0,
                        0,
                        0});
            this.updTop.Name = "updTop";
            this.updTop.ValueChanged += new System.EventHandler(this.updLeft_ValueChanged);
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // updLeft
            // 
            this.updLeft.AccessibleDescription = null;
            this.updLeft.AccessibleName = null;
            resources.ApplyResources(this.updLeft, "updLeft");
            this.updLeft.Font = null;
            this.updLeft.Maximum = new decimal(new int[] {
                        400,
                        0,
                        0,
                        0});
            this.updLeft.Name = "updLeft";
            this.updLeft.ValueChanged += new System.EventHandler(this.updLeft_ValueChanged);
            // 
            // rEntirePage
            // 
            this.rEntirePage.AccessibleDescription = null;
            this.rEntirePage.AccessibleName = null;
            resources.ApplyResources(this.rEntirePage, "rEntirePage");
            this.rEntirePage.BackgroundImage = null;
            this.rEntirePage.Checked = true;
            this.rEntirePage.Font = null;
            this.rEntirePage.Name = "rEntirePage";
            this.rEntirePage.TabStop = true;
            this.rEntirePage.UseVisualStyleBackColor = true;
            this.rEntirePage.CheckedChanged += new System.EventHandler(this.rEntirePage_CheckedChanged);
            // 
            // rArea
            // 
            this.rArea.AccessibleDescription = null;
            this.rArea.AccessibleName = null;
            resources.ApplyResources(this.rArea, "rArea");
            this.rArea.BackgroundImage = null;
            this.rArea.Font = null;
            this.rArea.Name = "rArea";
            this.rArea.TabStop = true;
            this.rArea.UseVisualStyleBackColor = true;
            this.rArea.CheckedChanged += new System.EventHandler(this.rArea_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtStartDelimiter
            // 
            this.txtStartDelimiter.AccessibleDescription = null;
            this.txtStartDelimiter.AccessibleName = null;
            resources.ApplyResources(this.txtStartDelimiter, "txtStartDelimiter");
            this.txtStartDelimiter.BackgroundImage = null;
            this.txtStartDelimiter.Font = null;
            this.txtStartDelimiter.Name = "txtStartDelimiter";
            this.txtStartDelimiter.TextChanged += new System.EventHandler(this.txtStartDelimiter_TextChanged);
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            // 
            // label11
            // 
            this.label11.AccessibleDescription = null;
            this.label11.AccessibleName = null;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Font = null;
            this.label11.Name = "label11";
            // 
            // txtEndDelimiter
            // 
            this.txtEndDelimiter.AccessibleDescription = null;
            this.txtEndDelimiter.AccessibleName = null;
            resources.ApplyResources(this.txtEndDelimiter, "txtEndDelimiter");
            this.txtEndDelimiter.BackgroundImage = null;
            this.txtEndDelimiter.Font = null;
            this.txtEndDelimiter.Name = "txtEndDelimiter";
            this.txtEndDelimiter.TextChanged += new System.EventHandler(this.txtStartDelimiter_TextChanged);
            // 
            // label12
            // 
            this.label12.AccessibleDescription = null;
            this.label12.AccessibleName = null;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // panelProps
            // 
            this.panelProps.AccessibleDescription = null;
            this.panelProps.AccessibleName = null;
            resources.ApplyResources(this.panelProps, "panelProps");
            this.panelProps.BackgroundImage = null;
            this.panelProps.Controls.Add(this.panelRange);
            this.panelProps.Controls.Add(this.label13);
            this.panelProps.Controls.Add(this.label1);
            this.panelProps.Controls.Add(this.groupAreaDef);
            this.panelProps.Controls.Add(this.rEntirePage);
            this.panelProps.Controls.Add(this.label12);
            this.panelProps.Controls.Add(this.rArea);
            this.panelProps.Controls.Add(this.label11);
            this.panelProps.Controls.Add(this.txtStartDelimiter);
            this.panelProps.Controls.Add(this.txtEndDelimiter);
            this.panelProps.Controls.Add(this.label10);
            this.panelProps.Font = null;
            this.panelProps.Name = "panelProps";
            // 
            // panelRange
            // 
            this.panelRange.AccessibleDescription = null;
            this.panelRange.AccessibleName = null;
            resources.ApplyResources(this.panelRange, "panelRange");
            this.panelRange.BackgroundImage = null;
            this.panelRange.Controls.Add(this.labelRange);
            this.panelRange.Controls.Add(this.txtPageRange);
            this.panelRange.Controls.Add(this.rPageRange);
            this.panelRange.Controls.Add(this.rLastPage);
            this.panelRange.Controls.Add(this.rFirstPage);
            this.panelRange.Font = null;
            this.panelRange.Name = "panelRange";
            // 
            // labelRange
            // 
            this.labelRange.AccessibleDescription = null;
            this.labelRange.AccessibleName = null;
            resources.ApplyResources(this.labelRange, "labelRange");
            this.labelRange.Font = null;
            this.labelRange.Name = "labelRange";
            // 
            // txtPageRange
            // 
            this.txtPageRange.AccessibleDescription = null;
            this.txtPageRange.AccessibleName = null;
            resources.ApplyResources(this.txtPageRange, "txtPageRange");
            this.txtPageRange.BackgroundImage = null;
            this.txtPageRange.Font = null;
            this.txtPageRange.Name = "txtPageRange";
            this.txtPageRange.TextChanged += new System.EventHandler(this.txtPageRange_TextChanged);
            // 
            // rPageRange
            // 
            this.rPageRange.AccessibleDescription = null;
            this.rPageRange.AccessibleName = null;
            resources.ApplyResources(this.rPageRange, "rPageRange");
            this.rPageRange.BackgroundImage = null;
            this.rPageRange.Font = null;
            this.rPageRange.Name = "rPageRange";
            this.rPageRange.UseVisualStyleBackColor = true;
            this.rPageRange.CheckedChanged += new System.EventHandler(this.rFirstPage_CheckedChanged);
            // 
            // rLastPage
            // 
            this.rLastPage.AccessibleDescription = null;
            this.rLastPage.AccessibleName = null;
            resources.ApplyResources(this.rLastPage, "rLastPage");
            this.rLastPage.BackgroundImage = null;
            this.rLastPage.Font = null;
            this.rLastPage.Name = "rLastPage";
            this.rLastPage.TabStop = true;
            this.rLastPage.UseVisualStyleBackColor = true;
            this.rLastPage.CheckedChanged += new System.EventHandler(this.rFirstPage_CheckedChanged);
            // 
            // rFirstPage
            // 
            this.rFirstPage.AccessibleDescription = null;
            this.rFirstPage.AccessibleName = null;
            resources.ApplyResources(this.rFirstPage, "rFirstPage");
            this.rFirstPage.BackgroundImage = null;
            this.rFirstPage.Checked = true;
            this.rFirstPage.Font = null;
            this.rFirstPage.Name = "rFirstPage";
            this.rFirstPage.TabStop = true;
            this.rFirstPage.UseVisualStyleBackColor = true;
            this.rFirstPage.CheckedChanged += new System.EventHandler(this.rFirstPage_CheckedChanged);
            // 
            // label13
            // 
            this.label13.AccessibleDescription = null;
            this.label13.AccessibleName = null;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // btnRemove
            // 
            this.btnRemove.AccessibleDescription = null;
            this.btnRemove.AccessibleName = null;
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.BackgroundImage = null;
            this.btnRemove.Font = null;
            this.btnRemove.Image = global::ExtractVars.Properties.Resources.delete2;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnNew
            // 
            this.btnNew.AccessibleDescription = null;
            this.btnNew.AccessibleName = null;
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.BackgroundImage = null;
            this.btnNew.Font = null;
            this.btnNew.Image = global::ExtractVars.Properties.Resources.add2;
            this.btnNew.Name = "btnNew";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // ExtractVarsEditorControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.panelProps);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.listView1);
            this.Font = null;
            this.Name = "ExtractVarsEditorControl";
            this.groupAreaDef.ResumeLayout(false);
            this.groupAreaDef.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updLeft)).EndInit();
            this.panelProps.ResumeLayout(false);
            this.panelProps.PerformLayout();
            this.panelRange.ResumeLayout(false);
            this.panelRange.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
