// Stand-in for the DevExpress WinForms editors the project uses (DevExpress.XtraEditors and its
// .Controls, .Repository and .Mask namespaces), built on the plain Windows Forms controls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Style3D, UltraFlat, Simple, HotFlat, Flat }

    public class ImageComboBoxItem
    {
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>Items of a combo box editor; mirrored into the owning ComboBox, if any.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        internal ComboBox Owner;

        public void AddRange(object[] items)
        {
            foreach (object item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            Owner?.Items.Insert(index, item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Owner?.Items.Clear();
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric }

    /// <summary>Numeric mask: EditMask "d" takes digits only, "f" digits and one decimal point.</summary>
    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }

        internal void Filter(TextBox box, KeyPressEventArgs e)
        {
            if (MaskType != Mask.MaskType.Numeric || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
            {
                return;
            }
            bool isDecimal = EditMask != null && EditMask.StartsWith("f", StringComparison.OrdinalIgnoreCase);
            if (isDecimal && e.KeyChar == '.' && !box.Text.Remove(box.SelectionStart, box.SelectionLength).Contains("."))
            {
                return;
            }
            e.Handled = true;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a TextEdit; the font, colour, border and length go to the owning text box.</summary>
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private readonly TextBox owner;
        private BorderStyles borderStyle;
        private bool autoHeight = true;

        internal RepositoryItemTextEdit(TextBox owner)
        {
            this.owner = owner;
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.Font != null)
                {
                    owner.Font = Appearance.Font;
                }
                if (!Appearance.ForeColor.IsEmpty)
                {
                    owner.ForeColor = Appearance.ForeColor;
                }
                if (!Appearance.BackColor.IsEmpty)
                {
                    owner.BackColor = Appearance.BackColor;
                }
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public MaskProperties Mask { get; } = new MaskProperties();

        public bool AutoHeight
        {
            get { return autoHeight; }
            set { autoHeight = value; owner.AutoSize = value; }
        }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                owner.BorderStyle = value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public int MaxLength
        {
            get { return owner.MaxLength; }
            set { owner.MaxLength = value > 0 ? value : 32767; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemComboBox
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox Properties { get { return this; } }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A push button with an appearance object (colours, border colour, font) and a focus switch.</summary>
    public class SimpleButton : Button
    {
        private BorderStyles buttonStyle;
        private bool allowFocus = true;

        public SimpleButton()
        {
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public BorderStyles ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                FlatStyle = value == BorderStyles.Style3D ? FlatStyle.Standard : FlatStyle.Flat;
                ApplyAppearance();
            }
        }

        /// <summary>False keeps the button from taking the focus, so keypad buttons leave it in the edit box.</summary>
        public bool AllowFocus
        {
            get { return allowFocus; }
            set { allowFocus = value; SetStyle(ControlStyles.Selectable, value); }
        }

        private void ApplyAppearance()
        {
            if (!Appearance.BackColor.IsEmpty)
            {
                BackColor = Appearance.BackColor;
                UseVisualStyleBackColor = false;
            }
            if (!Appearance.ForeColor.IsEmpty)
            {
                ForeColor = Appearance.ForeColor;
            }
            if (Appearance.Font != null)
            {
                Font = Appearance.Font;
            }
            if (!Appearance.BorderColor.IsEmpty)
            {
                FlatAppearance.BorderColor = Appearance.BorderColor;
            }
            Invalidate();
        }
    }

    /// <summary>A one-line text box; EditValue is its text, Properties carries the designer settings.</summary>
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled)
            {
                Properties.Mask.Filter(this, e);
            }
        }
    }

    public class LabelControl : Label
    {
    }

    /// <summary>A drop-down list whose items live in Properties.Items.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemComboBox();
            Properties.Items.Owner = this;
        }

        protected ComboBoxEdit(RepositoryItemComboBox properties)
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = properties;
            Properties.Items.Owner = this;
        }

        public RepositoryItemComboBox Properties { get; }
    }

    /// <summary>A drop-down of ImageComboBoxItem; EditValue is the Value of the chosen item.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() : base(new RepositoryItemImageComboBox())
        {
        }

        public new RepositoryItemImageComboBox Properties
        {
            get { return (RepositoryItemImageComboBox)base.Properties; }
        }

        public object EditValue
        {
            get { return (SelectedItem as ImageComboBoxItem)?.Value; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Equals(((ImageComboBoxItem)Items[i]).Value, value))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }
    }
}
