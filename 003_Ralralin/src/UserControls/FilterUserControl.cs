/*
 * Edits a FilterSpecs through combo boxes, numeric spinners, integer text boxes and a checkbox.
 * Each handled edit raises FilterHasChanged with a fresh FilterSpecs read back from the controls.
 * The constructor first sets display names on the three filter enums for the configured language,
 * then labels the controls and binds each combo box to name/value pairs built from its enum.
 * FilterSettings reads or writes all fields at once. Its setter can trigger the change handlers
 * along the way, so subscribers may get several events with partly updated specs. The type combo
 * also shows or hides the frequency boxes.
 */
using Ralralin.Localisation;
using Ralralin.MathLib1;
using static Ralralin.MathLib1.DataStructuresMath;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace Ralralin.UserControls
{
    public partial class FilterUserControl : UserControl
    {
        event EventHandler<FilterEventArgs> filterHasChanged;
        public event EventHandler<FilterEventArgs> FilterHasChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                filterHasChanged += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                filterHasChanged -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FilterUserControl()
        {
            InitializeComponent();

            // Any language setting other than "it-IT" falls to the default branch and uses the
            // "Name" property.
            switch (Properties.Settings.Default.ApplicationLanguage)
            {
                case "it-IT":
                    typeof(DataStructuresMath.FilterMemberID).SetAllPublicProperties("ItName", "-", ";");
                    typeof(DataStructuresMath.FilterTypeID).SetAllPublicProperties("ItName", "-", ";");
                    typeof(DataStructuresMath.FilterRectifyTypeID).SetAllPublicProperties("ItName", "-", ";");
                    break;

                default:
                    typeof(DataStructuresMath.FilterMemberID).SetAllPublicProperties("Name", "-", ";");
                    typeof(DataStructuresMath.FilterTypeID).SetAllPublicProperties("Name", "-", ";");
                    typeof(DataStructuresMath.FilterRectifyTypeID).SetAllPublicProperties("Name", "-", ";");
                    break;                    
            }
            

            filterOrderLabel.Text = Strings.FilterOrderLabel;
            filterTypeLabel.Text = Strings.FilterTypeLabel;
            filterBypass.Text = Strings.FilterBypass;
            filterHzCLabel.Text = Strings.FilterHZCLabel;
            filterHzHLabel.Text = Strings.FilterHZHLabel;
            filterHzLLabel.Text = Strings.FilterHZLLabel;
            filterTaperLabel.Text = Strings.FilterTaper;

            // Each enum value becomes a pair of its ToString text and the value itself; the
            // designer set DisplayMember to "Key" and ValueMember to "Value", so the box shows the
            // text and SelectedValue returns the enum. No one can have subscribed to
            // FilterHasChanged yet, so change events raised while binding reach no handler.
            this.filterChoice.DataSource = (from row in ((FilterMemberID[])(Enum.GetValues(typeof(FilterMemberID)))).AsEnumerable<FilterMemberID>() select new KeyValuePair<string, FilterMemberID>(row.ToString(), row)).ToList<KeyValuePair<string, FilterMemberID>>();

            this.filterTypeChoice.DataSource = (from row in ((FilterTypeID[])Enum.GetValues(typeof(FilterTypeID))).AsEnumerable<FilterTypeID>() select new KeyValuePair<string, FilterTypeID>(row.ToString(), row)).ToList<KeyValuePair<string, FilterTypeID>>();

            this.filterRectifyTypeChoice.DataSource = (from row in ((FilterRectifyTypeID[])Enum.GetValues(typeof(FilterRectifyTypeID))).AsEnumerable<FilterRectifyTypeID>() select new KeyValuePair<string, FilterRectifyTypeID>(row.ToString(), row)).ToList<KeyValuePair<string, FilterRectifyTypeID>>();
        }

        /// <summary>
        /// Filter Settings structure
        /// </summary>
        public FilterSpecs FilterSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new FilterSpecs is built on every read. SelectedValue is cast straight to the
                // enum, so both combo boxes need a selection; the spinner decimals are truncated
                // to int.
                return new FilterSpecs
                {
                    filterID = (FilterMemberID)filterChoice.SelectedValue,
                    typeFilterID = (FilterTypeID)filterTypeChoice.SelectedValue,
                    hzC = filterHzC.GetValueSpecifiedOrElseZero(),
                    hzH = filterHzH.GetValueSpecifiedOrElseZero(),
                    hzL = filterHzL.GetValueSpecifiedOrElseZero(),
                    isBypass = filterBypass.Checked,
                    order = (int)filterOrderNum.Value,
                    taperWidth = (int)taperWidthNum.Value,
                };
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Each assignment can raise that control's change handler, and the handler reads
                // every control, including ones not updated yet. Example: right after this line, a
                // subscriber gets the new filterID with the old type and frequencies.
                filterChoice.SelectedValue = value.filterID;
                filterTypeChoice.SelectedValue = value.typeFilterID;
                // The designer limits hzC and hzH to 1..5000 and hzL to 1..500; the values are
                // written as text.
                filterHzC.Text = value.hzC.ToString();
                filterHzH.Text = value.hzH.ToString();
                filterHzL.Text = value.hzL.ToString();
                filterBypass.Checked = value.isBypass;
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside its range, so
                // order must be 0..10 and taperWidth 0..200, as set in the designer.
                filterOrderNum.Value = value.order;
                taperWidthNum.Value = value.taperWidth;
            }
        }

        /// <summary>
        /// Reading always gives true; assigning any value only raises FilterHasChanged with the
        /// current settings.
        /// </summary>
        public bool ARFiltering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                remindSettings();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void defineFilterSpec()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void remindSettings(ref FilterSpecs filterSpecs)
        {
            var handler = filterHasChanged;
            if (handler != null)
                handler(this, new FilterEventArgs(FilterSettings));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void remindSettings()
        {
            // FilterSettings is built only when a subscriber exists, so with no handlers the combo
            // values are never read or cast.
            var handler = filterHasChanged;
            if (handler != null)
                handler(this, new FilterEventArgs(FilterSettings));
        }

        #region //Control event handlers
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterTypeChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows only the frequency boxes the chosen type uses: none hides all three, lowpass
            // and highpass show only C, and every other type shows C, H and L. Hidden boxes still
            // contribute their values to FilterSettings.
            if ((FilterTypeID)filterTypeChoice.SelectedValue == FilterTypeID.none)
            {
                filterHzC.Control.Visible = false;
                filterHzH.Control.Visible = false;
                filterHzL.Control.Visible = false;
                filterHzCLabel.Visible = false;
                filterHzHLabel.Visible = false;
                filterHzLLabel.Visible = false;
            }
            else if ((FilterTypeID)filterTypeChoice.SelectedValue == FilterTypeID.lowpass)
            {
                filterHzC.Control.Visible = true;
                filterHzH.Control.Visible = false;
                filterHzL.Control.Visible = false;
                filterHzCLabel.Visible = true;
                filterHzHLabel.Visible = false;
                filterHzLLabel.Visible = false;
            }
            else if ((FilterTypeID)filterTypeChoice.SelectedValue == FilterTypeID.highpass)
            {
                filterHzC.Control.Visible = true;
                filterHzH.Control.Visible = false;
                filterHzL.Control.Visible = false;
                filterHzCLabel.Visible = true;
                filterHzHLabel.Visible = false;
                filterHzLLabel.Visible = false;
            }
            else
            {
                filterHzC.Control.Visible = true;
                filterHzH.Control.Visible = true;
                filterHzL.Control.Visible = true;
                filterHzCLabel.Visible = true;
                filterHzHLabel.Visible = true;
                filterHzLLabel.Visible = true;
            }
            // Raised after visibility is updated, with the newly selected type.
            remindSettings();
        }

        /// <summary>
        /// Each frequency box has both a ValueChanged and a TextChanged handler, so one edit can
        /// raise FilterHasChanged more than once if the box raises both events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterHzC_ValueChanged(object sender, EventArgs e)
        {
            remindSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterHzH_ValueChanged(object sender, EventArgs e)
        {
            remindSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterHzL_ValueChanged(object sender, EventArgs e)
        {
            remindSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterHzC_TextChanged(object sender, EventArgs e)
        {
            remindSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterHzL_TextChanged(object sender, EventArgs e)
        {
            remindSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterHzH_TextChanged(object sender, EventArgs e)
        {
            remindSettings();
        }

        /// <summary>
        /// A change of filter member is reported at once, with all other fields as they stand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            remindSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void taperWidthNum_ValueChanged(object sender, EventArgs e)
        {
            // Reports the new taper width, truncated to int, together with the rest of the
            // settings.
            remindSettings();
        }
        #endregion
    }
}
