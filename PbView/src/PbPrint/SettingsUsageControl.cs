/*
 * A Windows Forms control that shows one drop-down per printer setting and converts between those
 * selections and a PbPrinterSettingsUsage object. The constructor first runs InitializeComponent,
 * which creates every combo and fills its items from the resource file through SetupCombo. After
 * that, the Usage setter picks the combo item whose text matches each setting's usage, and the
 * Usage getter parses each selected item back into a SettingUsage value. LoadFromPrinter and
 * SaveToPrinter pass that object between a PbPrinter and the combos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace PbView.PbPrint
{
  public  class SettingsUsageControl : System.Windows.Forms.UserControl
    {
      /// <summary>
      /// Container that Dispose releases when it is non-null.
      /// </summary>
      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Bordered panel that parents every label and combo in the control.
      /// </summary>
      private PbLightPanel panel2;
      private System.Windows.Forms.Label labelList;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label8;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.ComboBox comboBoxRotation;
      private System.Windows.Forms.Label label11;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.ComboBox comboBoxReverse;
      private System.Windows.Forms.ComboBox comboBoxMargins;
      private System.Windows.Forms.ComboBox comboBoxCopies;
      private System.Windows.Forms.ComboBox comboBoxCollate;
      private System.Windows.Forms.ComboBox comboBoxDuplex;
      private System.Windows.Forms.ComboBox comboBoxAnn;
      private System.Windows.Forms.ComboBox comboBoxPages;
      private System.Windows.Forms.ComboBox comboBoxPrint;
      private System.Windows.Forms.ComboBox comboBoxFit;
      private System.Windows.Forms.ComboBox comboBoxAlign;
      private System.Windows.Forms.ComboBox comboBoxSize;
      private System.Windows.Forms.Label labelSize;
      private System.Windows.Forms.ComboBox comboBoxTray;
      private System.Windows.Forms.Label labelTray;
      private System.Windows.Forms.ComboBox comboBoxRes;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label labelUsage;
      private System.Windows.Forms.ComboBox comboBoxOffset;
      private System.Windows.Forms.Label label12;
      private System.Windows.Forms.ComboBox comboBoxBorderless;
      private System.Windows.Forms.Label label13;
      private System.Windows.Forms.ComboBox comboBoxWatermarks;
      private System.Windows.Forms.Label label14;
      private System.Windows.Forms.ComboBox comboBoxThumbnails;
      private System.Windows.Forms.Label label15;
      private System.Windows.Forms.Label label16;
      private System.Windows.Forms.ComboBox comboBoxColor;
      private System.Windows.Forms.Label label17;
      private System.Windows.Forms.ComboBox comboBoxOrientation;
      private System.Windows.Forms.Label label18;
      private System.Windows.Forms.ComboBox comboBoxDevmode;

      /// <summary>
      /// Defaults to pbPrinters through the field initializer, and every assignment calls
      /// EnableControls again.
      /// </summary>
      public UsageParentType ParentType
      {
          get
          {
            return parentType;
          }
          set
          {
              parentType = value;
              EnableControls();
          }
      }
      void EnableControls()
      { 

          }

      UsageParentType parentType = UsageParentType.pbPrinters;

      public enum UsageParentType
        {
            pbPrinter,
            pbPrinters
        }
        
      /// <summary>
      /// InitializeComponent must run before anything reads or writes Usage, because it creates the
      /// combos and fills their items.
      /// </summary>
      public SettingsUsageControl()
        {
          InitializeComponent();
          // Runs after InitializeComponent so the label's background ends as the system control
          // color whatever the resource file applied.
          labelUsage.BackColor = SystemColors.Control;
        }
      /// <summary>
      /// Selects the item whose ToString equals the usage's ToString exactly, which is
      /// case-sensitive. If no item matches, it falls back to index 0. A null usage leaves the
      /// selection unchanged.
      /// </summary>
      void SetUsage(PbPrinterSettingsUsage usage, ComboBox c,PbPrinterSettingsUsage.SettingType t)
      {
          if(usage == null)
              return;
          string s = usage.GetUsage(t).ToString();
          for (int i = 0; i < c.Items.Count; ++i)
          {
              if (c.Items[i].ToString() == s)
              {
                  c.SelectedIndex = i;
                  return;
              }
          }
          c.SelectedIndex = 0;
      }
      /// <summary>
      /// Lowercases the selected text and passes it to Enum.Parse, which is case-sensitive here, so
      /// the lowercased text must equal a SettingUsage member name or an ArgumentException is
      /// thrown. A combo with no selection leaves that setting untouched.
      /// </summary>
      void GetUsage(PbPrinterSettingsUsage usage, ComboBox c, PbPrinterSettingsUsage.SettingType t)
      {
          if (usage == null || c.SelectedItem == null)
              return;
          string s = c.SelectedItem.ToString().ToLower();
          usage.SetUsage((PbPrinterSettingsUsage.SettingUsage)Enum.Parse(typeof(PbPrinterSettingsUsage.SettingUsage), s), t);
      }
      /// <summary>
      /// Goes through the Usage setter, so a null SettingsUsage keeps every current selection.
      /// </summary>
      public void LoadFromPrinter(PbPrinter printer)
      {
          Usage = printer.SettingsUsage;
      }
      /// <summary>
      /// Stores a newly built usage object on each call, taken from what the combos show now.
      /// </summary>
      public void SaveToPrinter(PbPrinter printer)
      {
          printer.SettingsUsage = Usage;
      }
      /// <summary>
      /// Hidden from the designer's code serialization and property browser.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      public PbPrinterSettingsUsage Usage
      {
          // Every read creates a new PbPrinterSettingsUsage and fills it from the combos. A
          // setting whose combo has no selection keeps the default of a new instance.
          get
          {
              PbPrinterSettingsUsage u = new PbPrinterSettingsUsage();
              GetUsage(u, comboBoxSize, PbPrinterSettingsUsage.SettingType.paperSize);
              GetUsage(u, comboBoxTray, PbPrinterSettingsUsage.SettingType.paperTray);
              GetUsage(u, comboBoxRes, PbPrinterSettingsUsage.SettingType.resolution);
              GetUsage(u, comboBoxBorderless, PbPrinterSettingsUsage.SettingType.borderless);
              GetUsage(u, comboBoxMargins, PbPrinterSettingsUsage.SettingType.margins);
              GetUsage(u, comboBoxDuplex, PbPrinterSettingsUsage.SettingType.duplex);
              GetUsage(u, comboBoxColor, PbPrinterSettingsUsage.SettingType.color);
              GetUsage(u, comboBoxOrientation, PbPrinterSettingsUsage.SettingType.landscape);

              GetUsage(u, comboBoxCopies, PbPrinterSettingsUsage.SettingType.copies);
              GetUsage(u, comboBoxCollate, PbPrinterSettingsUsage.SettingType.collate);
              GetUsage(u, comboBoxFit, PbPrinterSettingsUsage.SettingType.resize);
              GetUsage(u, comboBoxAlign, PbPrinterSettingsUsage.SettingType.alignment);
              GetUsage(u, comboBoxOffset, PbPrinterSettingsUsage.SettingType.offset);
              GetUsage(u, comboBoxRotation, PbPrinterSettingsUsage.SettingType.rotation);
              GetUsage(u, comboBoxPrint, PbPrinterSettingsUsage.SettingType.pagesOption);
              GetUsage(u, comboBoxPages, PbPrinterSettingsUsage.SettingType.pages);
              GetUsage(u, comboBoxReverse, PbPrinterSettingsUsage.SettingType.reverseOrder);
              GetUsage(u, comboBoxAnn, PbPrinterSettingsUsage.SettingType.printAnnotations);
              GetUsage(u, comboBoxDuplex, PbPrinterSettingsUsage.SettingType.duplex);
              GetUsage(u, comboBoxWatermarks, PbPrinterSettingsUsage.SettingType.watermarks);
              GetUsage(u, comboBoxThumbnails, PbPrinterSettingsUsage.SettingType.thumbnails);
              GetUsage(u, comboBoxDevmode, PbPrinterSettingsUsage.SettingType.devmode);
              return u;
              
          }
          // Each SetUsage call returns early when the value is null, so assigning null changes no
          // selection.
          set
          {
              SetUsage(value, comboBoxSize, PbPrinterSettingsUsage.SettingType.paperSize);
              SetUsage(value, comboBoxTray, PbPrinterSettingsUsage.SettingType.paperTray);
              SetUsage(value, comboBoxRes, PbPrinterSettingsUsage.SettingType.resolution);
              SetUsage(value, comboBoxBorderless, PbPrinterSettingsUsage.SettingType.borderless);
              SetUsage(value, comboBoxMargins, PbPrinterSettingsUsage.SettingType.margins);
              SetUsage(value, comboBoxDuplex, PbPrinterSettingsUsage.SettingType.duplex);
              SetUsage(value, comboBoxColor, PbPrinterSettingsUsage.SettingType.color);
              SetUsage(value, comboBoxOrientation, PbPrinterSettingsUsage.SettingType.landscape);
              SetUsage(value, comboBoxCopies, PbPrinterSettingsUsage.SettingType.copies);
              SetUsage(value, comboBoxCollate, PbPrinterSettingsUsage.SettingType.collate);
              SetUsage(value, comboBoxFit, PbPrinterSettingsUsage.SettingType.resize);
              SetUsage(value, comboBoxAlign, PbPrinterSettingsUsage.SettingType.alignment);
              SetUsage(value, comboBoxOffset, PbPrinterSettingsUsage.SettingType.offset);
              SetUsage(value, comboBoxRotation, PbPrinterSettingsUsage.SettingType.rotation);
              SetUsage(value, comboBoxPrint, PbPrinterSettingsUsage.SettingType.pagesOption);
              SetUsage(value, comboBoxPages, PbPrinterSettingsUsage.SettingType.pages);
              SetUsage(value, comboBoxReverse, PbPrinterSettingsUsage.SettingType.reverseOrder);
              SetUsage(value, comboBoxAnn, PbPrinterSettingsUsage.SettingType.printAnnotations);
              SetUsage(value, comboBoxDuplex, PbPrinterSettingsUsage.SettingType.duplex);
              SetUsage(value, comboBoxWatermarks, PbPrinterSettingsUsage.SettingType.watermarks);
              SetUsage(value, comboBoxThumbnails, PbPrinterSettingsUsage.SettingType.thumbnails);
              SetUsage(value, comboBoxDevmode, PbPrinterSettingsUsage.SettingType.devmode);
          }
      }

      /// <summary>
      /// Releases the components container only on an explicit dispose, then lets the base control
      /// release its own resources.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
          if (disposing && components != null)
              components.Dispose();
          base.Dispose(disposing);
      }

      /// <summary>
      /// Makes the combo a DropDownList, so the user can only pick one of the loaded strings and
      /// cannot type free text. Item keys start with the bare name and then add a numeric suffix.
      /// For example, name "comboBoxRes" with itemCount 3 reads "comboBoxRes.Items",
      /// "comboBoxRes.Items1" and "comboBoxRes.Items2". The tag is assigned only when it is
      /// non-null.
      /// </summary>
      void SetupCombo(ComponentResourceManager resources, ComboBox combo, string name, int itemCount, string tag)
      {
          combo.DropDownStyle = ComboBoxStyle.DropDownList;
          combo.FormattingEnabled = true;
          object[] items = new object[itemCount];
          for (int i = 0; i < itemCount; ++i)
              items[i] = resources.GetString(i == 0 ? name + ".Items" : name + ".Items" + i);
          combo.Items.AddRange(items);
          resources.ApplyResources(combo, name);
          combo.Name = name;
          if (tag != null)
              combo.Tag = tag;
      }

      /// <summary>
      /// Applies the label's resource properties under its own name and sets Name to match.
      /// </summary>
      void SetupLabel(ComponentResourceManager resources, Label label, string name)
      {
          resources.ApplyResources(label, name);
          label.Name = name;
      }

      /// <summary>
      /// Builds the control tree with layout suspended on both the panel and the control, adds
      /// every label and combo to panel2, and loads their settings and item lists from the class's
      /// resources. Layout is resumed only at the end, and panel2 lays itself out once.
      /// </summary>
      private void InitializeComponent()
      {
          ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsUsageControl));
          panel2 = new PbLightPanel();
          label18 = new Label();
          comboBoxDevmode = new ComboBox();
          label17 = new Label();
          comboBoxOrientation = new ComboBox();
          label16 = new Label();
          comboBoxColor = new ComboBox();
          comboBoxThumbnails = new ComboBox();
          label15 = new Label();
          comboBoxWatermarks = new ComboBox();
          label14 = new Label();
          comboBoxBorderless = new ComboBox();
          label13 = new Label();
          comboBoxOffset = new ComboBox();
          label12 = new Label();
          labelUsage = new Label();
          comboBoxRes = new ComboBox();
          label2 = new Label();
          comboBoxTray = new ComboBox();
          labelTray = new Label();
          comboBoxSize = new ComboBox();
          labelSize = new Label();
          comboBoxReverse = new ComboBox();
          comboBoxMargins = new ComboBox();
          comboBoxCopies = new ComboBox();
          comboBoxCollate = new ComboBox();
          comboBoxDuplex = new ComboBox();
          comboBoxAnn = new ComboBox();
          comboBoxPages = new ComboBox();
          comboBoxPrint = new ComboBox();
          comboBoxFit = new ComboBox();
          comboBoxAlign = new ComboBox();
          label11 = new Label();
          label10 = new Label();
          label7 = new Label();
          label6 = new Label();
          label4 = new Label();
          comboBoxRotation = new ComboBox();
          labelList = new Label();
          label9 = new Label();
          label1 = new Label();
          label8 = new Label();
          label3 = new Label();
          label5 = new Label();
          panel2.SuspendLayout();
          SuspendLayout();

          // panel2
          panel2.BackColor = Color.FromArgb(213, 213, 213);
          panel2.BorderStyle = BorderStyle.Fixed3D;
          panel2.Controls.Add(label18);
          panel2.Controls.Add(comboBoxDevmode);
          panel2.Controls.Add(label17);
          panel2.Controls.Add(comboBoxOrientation);
          panel2.Controls.Add(label16);
          panel2.Controls.Add(comboBoxColor);
          panel2.Controls.Add(comboBoxThumbnails);
          panel2.Controls.Add(label15);
          panel2.Controls.Add(comboBoxWatermarks);
          panel2.Controls.Add(label14);
          panel2.Controls.Add(comboBoxBorderless);
          panel2.Controls.Add(label13);
          panel2.Controls.Add(comboBoxOffset);
          panel2.Controls.Add(label12);
          panel2.Controls.Add(labelUsage);
          panel2.Controls.Add(comboBoxRes);
          panel2.Controls.Add(label2);
          panel2.Controls.Add(comboBoxTray);
          panel2.Controls.Add(labelTray);
          panel2.Controls.Add(comboBoxSize);
          panel2.Controls.Add(labelSize);
          panel2.Controls.Add(comboBoxReverse);
          panel2.Controls.Add(comboBoxMargins);
          panel2.Controls.Add(comboBoxCopies);
          panel2.Controls.Add(comboBoxCollate);
          panel2.Controls.Add(comboBoxDuplex);
          panel2.Controls.Add(comboBoxAnn);
          panel2.Controls.Add(comboBoxPages);
          panel2.Controls.Add(comboBoxPrint);
          panel2.Controls.Add(comboBoxFit);
          panel2.Controls.Add(comboBoxAlign);
          panel2.Controls.Add(label11);
          panel2.Controls.Add(label10);
          panel2.Controls.Add(label7);
          panel2.Controls.Add(label6);
          panel2.Controls.Add(label4);
          panel2.Controls.Add(comboBoxRotation);
          panel2.Controls.Add(labelList);
          panel2.Controls.Add(label9);
          panel2.Controls.Add(label1);
          panel2.Controls.Add(label8);
          panel2.Controls.Add(label3);
          panel2.Controls.Add(label5);
          resources.ApplyResources(panel2, "panel2");
          panel2.Name = "panel2";

          SetupLabel(resources, label18, "label18");
          comboBoxDevmode.AccessibleRole = AccessibleRole.None;
          SetupCombo(resources, comboBoxDevmode, "comboBoxDevmode", 3, "3");
          SetupLabel(resources, label17, "label17");
          SetupCombo(resources, comboBoxOrientation, "comboBoxOrientation", 3, "3");
          SetupLabel(resources, label16, "label16");
          SetupCombo(resources, comboBoxColor, "comboBoxColor", 3, "3");
          SetupCombo(resources, comboBoxThumbnails, "comboBoxThumbnails", 2, null);
          SetupLabel(resources, label15, "label15");
          SetupCombo(resources, comboBoxWatermarks, "comboBoxWatermarks", 2, null);
          SetupLabel(resources, label14, "label14");
          SetupCombo(resources, comboBoxBorderless, "comboBoxBorderless", 2, "6");
          SetupLabel(resources, label13, "label13");
          SetupCombo(resources, comboBoxOffset, "comboBoxOffset", 2, null);
          SetupLabel(resources, label12, "label12");
          labelUsage.BackColor = SystemColors.Control;
          SetupLabel(resources, labelUsage, "labelUsage");
          SetupCombo(resources, comboBoxRes, "comboBoxRes", 3, "7");
          SetupLabel(resources, label2, "label2");
          SetupCombo(resources, comboBoxTray, "comboBoxTray", 2, "3");
          SetupLabel(resources, labelTray, "labelTray");
          comboBoxSize.AccessibleRole = AccessibleRole.None;
          SetupCombo(resources, comboBoxSize, "comboBoxSize", 2, "3");
          SetupLabel(resources, labelSize, "labelSize");
          comboBoxReverse.AccessibleRole = AccessibleRole.None;
          SetupCombo(resources, comboBoxReverse, "comboBoxReverse", 2, null);
          SetupCombo(resources, comboBoxMargins, "comboBoxMargins", 3, "7");
          SetupCombo(resources, comboBoxCopies, "comboBoxCopies", 3, "7");
          SetupCombo(resources, comboBoxCollate, "comboBoxCollate", 3, "7");
          SetupCombo(resources, comboBoxDuplex, "comboBoxDuplex", 3, "7");
          SetupCombo(resources, comboBoxAnn, "comboBoxAnn", 2, null);
          SetupCombo(resources, comboBoxPages, "comboBoxPages", 2, null);
          SetupCombo(resources, comboBoxPrint, "comboBoxPrint", 2, null);
          SetupCombo(resources, comboBoxFit, "comboBoxFit", 2, "6");
          SetupCombo(resources, comboBoxAlign, "comboBoxAlign", 2, "6");
          SetupLabel(resources, label11, "label11");
          SetupLabel(resources, label10, "label10");
          SetupLabel(resources, label7, "label7");
          SetupLabel(resources, label6, "label6");
          SetupLabel(resources, label4, "label4");
          SetupCombo(resources, comboBoxRotation, "comboBoxRotation", 2, null);
          SetupLabel(resources, labelList, "labelList");
          SetupLabel(resources, label9, "label9");
          SetupLabel(resources, label1, "label1");
          SetupLabel(resources, label8, "label8");
          SetupLabel(resources, label3, "label3");
          SetupLabel(resources, label5, "label5");

          // SettingsUsageControl
          resources.ApplyResources(this, "$this");
          AutoScaleMode = AutoScaleMode.Font;
          Controls.Add(panel2);
          Name = "SettingsUsageControl";
          panel2.ResumeLayout(false);
          panel2.PerformLayout();
          ResumeLayout(false);
      }
    }
}
