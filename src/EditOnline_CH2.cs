/*
 * Dialog that edits a two-channel online test setting: a time value and unit, plus a voltage and
 * current for each of two channels. Both constructors build zero strings from the product's
 * decimal places and hook Load, which writes the limit labels and formats the setting into the
 * boxes. Save parses the five boxes, checks them against the product's limits, truncates each
 * value to its allowed decimals, writes it into ots and closes with OK. Cancel closes without
 * changing ots.
 */
using System;
using System.Windows.Forms;

namespace Program_Software
{
    public partial class EditOnline_CH2 : Form
    {
        /// <summary>
        /// Holds the result after Save. With the second constructor this is the caller's own
        /// object, so Save changes it in place.
        /// </summary>
        public OnlineTestSetting ots = null;

        Product p = null;
        /// <summary>
        /// One "0" per decimal place, used to build the display format in Load; VoltPoint 3 gives
        /// "000", so a voltage of 1 shows as 1.000. A zero or negative count leaves it empty.
        /// </summary>
        string vp = string.Empty;
        string ip = string.Empty;

        public EditOnline_CH2(Product p)
        {
            // Defaults for a new setting, shown when the dialog first loads.
            ots = new OnlineTestSetting();
            ots.Curr1 = 0.1;
            ots.Volt1 = 1;
            ots.Curr2 = 0.1;
            ots.Volt2 = 1;
            ots.TimeValue = 1;
            ots.TimeUnit = "sec";

            this.p = p;

            for (int i = 0; i < p.VoltPoint; i++) vp += "0";

            for (int i = 0; i < p.CurrPoint; i++) ip += "0";

            InitializeComponent();

            // The boxes are filled on Load rather than here, so the text is set once the controls
            // exist.
            Load += EditOnline_CH2_Load;
        }

        public EditOnline_CH2(Product p, OnlineTestSetting ots)
        {
            this.ots = ots;
            this.p = p;

            for (int i = 0; i < p.VoltPoint; i++) vp += "0";

            for (int i = 0; i < p.CurrPoint; i++) ip += "0";

            InitializeComponent();

            Load += EditOnline_CH2_Load;
        }

        void EditOnline_CH2_Load(object sender, EventArgs e)
        {
            // A nonzero SpecVolt2 means the product has a second range, so both real limits appear
            // in every unit label.
            if (p.SpecVolt2 != 0)
            {
                lbVolt1.Text = lbVolt2.Text = string.Format("( {0}V / {1}V )", p.RealVolt1, p.RealVolt2);
                lbCurr1.Text = lbCurr2.Text = string.Format("( {0}A / {1}A )", p.RealCurr1, p.RealCurr2);
            }
            else
            {
                lbVolt1.Text = lbVolt2.Text = string.Format("( {0}V )", p.RealVolt1);
                lbCurr1.Text = lbCurr2.Text = string.Format("( {0}A )", p.RealCurr1);
            }

            txtTime.Text = ots.TimeValue.ToString();
            cmbUnit.Text = ots.TimeUnit;
            txtVolt1.Text = ots.Volt1.ToString("0." + vp + "\"");
            txtVolt2.Text = ots.Volt2.ToString("0." + vp + "\"");
            txtCurr1.Text = ots.Curr1.ToString("0." + ip + "\"");
            txtCurr2.Text = ots.Curr2.ToString("0." + ip + "\"");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Parse throws on text that is not a number; the TextChanged handler replaces such
            // text, which keeps these calls from failing on typed input.
            double time = double.Parse(txtTime.Text);
            double vset1 = double.Parse(txtVolt1.Text);
            double cset1 = double.Parse(txtCurr1.Text);
            double vset2 = double.Parse(txtVolt2.Text);
            double cset2 = double.Parse(txtCurr2.Text);

            // With one range, both channels share the limits RealVolt1 and RealCurr1, and the
            // first failing check stops the save.
            if (p.SpecVolt2 == 0)
            {
                if (time > 20000 || time < 0.1)
                {
                    MessageBox.Show("The value of time is out of the range.");
                    return;
                }

                if (vset1 > p.RealVolt1 || vset1 < 0)
                {
                    MessageBox.Show("The value of CH1 voltage is out of the range.");
                    return;
                }

                if (cset1 > p.RealCurr1 || cset1 < 0)
                {
                    MessageBox.Show("The value of CH1 current is out of the range.");
                    return;
                }

                if (vset2 > p.RealVolt1 || vset2 < 0)
                {
                    MessageBox.Show("The value of CH2 voltage is out of the range.");
                    return;
                }

                if (cset2 > p.RealCurr1 || cset2 < 0)
                {
                    MessageBox.Show("The value of CH2 current is out of the range.");
                    return;
                }
            }
            else
            {
                if (time > 20000 || time < 0.1)
                {
                    MessageBox.Show("The value of time is out of the range.");
                    return;
                }

                if (vset1 > p.RealVolt2 || vset1 < 0)
                {
                    MessageBox.Show("The value of CH1 voltage is out of the range.");
                    return;
                }

                // The current limit depends on the voltage entered. With RealVolt1 30 and
                // RealVolt2 60, a voltage of 40 is above 30, so its current is checked against
                // RealCurr2.
                if (vset1 <= p.RealVolt1)
                {
                    if (cset1 > p.RealCurr1 || cset1 < 0)
                    {
                        MessageBox.Show("The value of CH1 current is out of the range.");
                        return;
                    }
                }
                else
                {
                    if (cset1 > p.RealCurr2 || cset1 < 0)
                    {
                        MessageBox.Show("The value of CH1 current is out of the range.");
                        return;
                    }
                }

                if (vset2 > p.RealVolt2 || vset2 < 0)
                {
                    MessageBox.Show("The value of CH2 voltage is out of the range.");
                    return;
                }

                if (vset2 <= p.RealVolt1)
                {
                    if (cset2 > p.RealCurr1 || cset2 < 0)
                    {
                        MessageBox.Show("The value of CH2 current is out of the range.");
                        return;
                    }
                }
                else
                {
                    if (cset2 > p.RealCurr2 || cset2 < 0)
                    {
                        MessageBox.Show("The value of CH2 current is out of the range.");
                        return;
                    }
                }
            }

            // Truncates rather than rounds, and the decimal cast keeps the multiply exact: a time
            // of 12.37 becomes 123.7, is floored to 123 and is stored as 12.3.
            ots.TimeValue = (double)Math.Floor((decimal)time * 10) / 10;
            ots.TimeUnit = cmbUnit.Text;
            // With VoltPoint 2, a voltage of 5.678 becomes 567.8, is floored to 567 and is stored
            // as 5.67.
            ots.Volt1 = (double)Math.Floor((decimal)vset1 * (decimal)Math.Pow(10, p.VoltPoint)) / Math.Pow(10, p.VoltPoint);
            ots.Curr1 = (double)Math.Floor((decimal)cset1 * (decimal)Math.Pow(10, p.CurrPoint)) / Math.Pow(10, p.CurrPoint);
            ots.Volt2 = (double)Math.Floor((decimal)vset2 * (decimal)Math.Pow(10, p.VoltPoint)) / Math.Pow(10, p.VoltPoint);
            ots.Curr2 = (double)Math.Floor((decimal)cset2 * (decimal)Math.Pow(10, p.CurrPoint)) / Math.Pow(10, p.CurrPoint);

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Only the time box gets 0.1, its lowest allowed value; the other boxes get 0. Setting
        /// Text raises this event again, but the new text parses, so it does not loop.
        /// </summary>
        void txt_TextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Name == "txtTime")
            {
                Double boxValue = 0;

                if (!Double.TryParse((sender as TextBox).Text, out boxValue))
                    (sender as TextBox).Text = "0.1";
            }
            else
            {
                Double boxValue = 0;

                if (!Double.TryParse((sender as TextBox).Text, out boxValue))
                    (sender as TextBox).Text = "0";
            }
        }

        /// <summary>
        /// ots is left as it was, so any earlier values stay in place.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
