/*
 * Modal dialog that edits one program step for two channels: on-time, plus voltage, slew rate and
 * current for CH1 and CH2. The constructor stores the product limits and the step, then builds
 * zero strings from the product's decimal-place counts. Load uses these zero strings to format the
 * step's values and shows the allowed ranges. Save parses every box and checks each value against
 * the product limits, writing to the step only after all checks pass. It then truncates the values
 * to the allowed decimals and closes with OK, so the caller should read pv only after an OK
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;


namespace Program_Software
{
    public class EditProgram_CH2 : Form
    {
        private TextBox txtTime;
        private Label label1;
        private Label label2;
        private Label lbCurr1;
        private Label label4;
        private TextBox txtCurr1;
        private TextBox txtVolt1;
        private Label label5;
        private Label lbVolt1;
        private Label lbSRV1;
        private Label label8;
        private TextBox txtSRV1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label3;
        private TextBox txtCurr2;
        private TextBox txtVolt2;
        private Label label6;
        private Label lbCurr2;
        private Label lbVolt2;
        private TextBox txtSRV2;
        private Label label10;
        private Label lbSRV2;
        private Button btnCancel;
        private Button btnSave;
        /// <summary>
        /// The step being edited; it is changed in place only by a successful Save, so the caller
        /// keeps the same object.
        /// </summary>
        public ProgramValue pv = null;
        /// <summary>
        /// Supplies the limits (RealVolt1/2, RealCurr1/2, Slewrate) and the decimal-place counts
        /// used for formatting and truncation.
        /// </summary>
        Product p = null;

        /// <summary>
        /// A string of VoltPoint zeros (ip holds CurrPoint zeros), used as the fractional part of
        /// the display format, e.g. VoltPoint 3 gives "000" and a format starting "0.000".
        /// </summary>
        string vp = string.Empty;
        string ip = string.Empty;
        public EditProgram_CH2(Product p, ProgramValue pv)
        {
            this.pv = pv;
            this.p = p;
            // Built before Load runs, because the Load handler reads vp and ip to format the
            // boxes.
            for (int i = 0; i < p.VoltPoint; i++) vp += "0";
            for (int i = 0; i < p.CurrPoint; i++) ip += "0";
            InitializeComponent();
            this.Load += new EventHandler(EditProgram_CH2_Load);
        }

        void EditProgram_CH2_Load(object sender, EventArgs e)
        {
            // A nonzero SpecVolt2 marks a two-range product, so both range limits are shown;
            // otherwise only the first range is shown. Each CH2 label is set to the same text as
            // its CH1 label.
            if (p.SpecVolt2 != 0d)
            {
                lbVolt2.Text = lbVolt1.Text = string.Format("( {0}V / {1}V )", p.RealVolt1, p.RealVolt2);
                lbSRV2.Text = lbSRV1.Text = string.Format("( {0}V )", p.Slewrate);
                lbCurr2.Text = lbCurr1.Text = string.Format("( {0}A / {1}A )", p.RealCurr1,p.RealCurr2);
            }
            else
            { 
                lbVolt2.Text = lbVolt1.Text = string.Format("( {0}V )", p.RealVolt1);
                lbSRV2.Text = lbSRV1.Text = string.Format("( {0}V )", p.Slewrate);
                lbCurr2.Text = lbCurr1.Text = string.Format("( {0}A )", p.RealCurr1);
            }

            // Assigning Text raises txt_TextChanged, which leaves these formatted numbers as they
            // are because they parse.
            txtTime.Text = pv.OnTime.ToString();
            txtVolt1.Text = pv.Volt1.ToString("0." + vp + "\"");
            txtVolt2.Text = pv.Volt2.ToString("0." + vp + "\"");
            txtSRV1.Text = pv.SRV1.ToString("0.000");
            txtSRV2.Text = pv.SRV2.ToString("0.000");
            txtCurr1.Text = pv.Curr1.ToString("0." + ip + "\"");
            txtCurr2.Text = pv.Curr2.ToString("0." + ip + "\"");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            double onTime = double.Parse(txtTime.Text);
            double volt1 = double.Parse(txtVolt1.Text);
            double slewrate1 = double.Parse(txtSRV1.Text);
            double curr1 = double.Parse(txtCurr1.Text);
            double volt2 = double.Parse(txtVolt2.Text);
            double slewrate2 = double.Parse(txtSRV2.Text);
            double curr2 = double.Parse(txtCurr2.Text);
            // Single-range product: both channels are bounded by RealVolt1 and RealCurr1, and
            // on-time must lie within 0.01 to 20000.
            if (p.SpecVolt2 == 0.0)
            {
                if (onTime > 20000 || onTime < 0.01) { MessageBox.Show("The value of time is out of the range."); return; }
                if (volt1 > p.RealVolt1 || volt1 < 0) { MessageBox.Show("The value of CH1 voltage is out of the range."); return; }
                if (slewrate1 > p.Slewrate || slewrate1 < 0) { MessageBox.Show("The value of CH1 SRV is out of the range."); return; }
                if (curr1 > p.RealCurr1 || curr1 < 0) { MessageBox.Show("The value of CH1 current is out of the range."); return; }

                if (volt2 > p.RealVolt1 || volt2 < 0) { MessageBox.Show("The value of CH2 voltage is out of the range."); return; }
                if (slewrate2 > p.Slewrate || slewrate2 < 0) { MessageBox.Show("The value of CH2 SRV is out of the range."); return; }
                if (curr2 > p.RealCurr1 || curr2 < 0) { MessageBox.Show("The value of CH2 current is out of the range."); return; }
            }
            else
            {
                if (onTime > 20000 || onTime < 0.01) { MessageBox.Show("The value of time is out of the range."); return; }
                if (volt1 > p.RealVolt2 || volt1 < 0) { MessageBox.Show("The value of CH1 voltage is out of the range."); return; }
                if (slewrate1 > p.Slewrate || slewrate1 < 0) { MessageBox.Show("The value of CH1 SRV is out of the range."); return; }
                // Two-range product: the current limit depends on the chosen voltage. With example
                // limits RealVolt1 30, RealCurr1 5, RealVolt2 60 and RealCurr2 2.5, a voltage of
                // 20 allows up to 5 A, while 40 allows only 2.5 A.
                if (volt1 <= p.RealVolt1)
                { if (curr1 > p.RealCurr1 || curr1 < 0) { MessageBox.Show("The value of CH1 current is out of the range."); return; } }
                else 
                { if (curr1 > p.RealCurr2 || curr1 < 0) { MessageBox.Show("The value of CH1 current is out of the range."); return; } }

                if (volt2 > p.RealVolt2 || volt2 < 0) { MessageBox.Show("The value of CH2 voltage is out of the range."); return; }
                if (slewrate2 > p.Slewrate || slewrate2 < 0) { MessageBox.Show("The value of CH2 SRV is out of the range."); return; }

                if (volt2 <= p.RealVolt1)
                { if (curr2 > p.RealCurr1 || curr2 < 0) { MessageBox.Show("The value of CH2 current is out of the range."); return; } }
                else
                { if (curr2 > p.RealCurr2 || curr2 < 0) { MessageBox.Show("The value of CH2 current is out of the range."); return; } }
            }

            // Reached only after every check passes, so a rejected value leaves pv entirely
            // unchanged.
            pv.OnTime = onTime;
            // Truncates rather than rounds to VoltPoint decimals. For example, with VoltPoint 2,
            // 12.349 becomes 1234.9, floors to 1234, and gives 12.34; the decimal casts keep the
            // scaled product from carrying binary fraction error into Floor.
            pv.Volt1 = (double)Math.Floor((decimal)volt1 * (decimal)Math.Pow(10, p.VoltPoint)) / Math.Pow(10, p.VoltPoint);
            // Slew rates are always truncated to 3 decimals, matching the "0.000" display format.
            pv.SRV1 = (double)Math.Floor((decimal)slewrate1 * (decimal)Math.Pow(10, 3)) / Math.Pow(10, 3);
            pv.Curr1 = (double)Math.Floor((decimal)curr1 * (decimal)Math.Pow(10, p.CurrPoint)) / Math.Pow(10, p.CurrPoint); 
            pv.Volt2 = (double)Math.Floor((decimal)volt2 * (decimal)Math.Pow(10, p.VoltPoint)) / Math.Pow(10, p.VoltPoint); 
            pv.SRV2 = (double)Math.Floor((decimal)slewrate2 * (decimal)Math.Pow(10, 3)) / Math.Pow(10, 3);
            pv.Curr2 = (double)Math.Floor((decimal)curr2 * (decimal)Math.Pow(10, p.CurrPoint)) / Math.Pow(10, p.CurrPoint);

            // Setting DialogResult tells the ShowDialog caller that pv now holds the new values.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        /// <summary>
        /// Shared by every text box; any text that does not parse as a double in the current
        /// culture, such as an empty box or a lone "-", is replaced by "0". That assignment raises
        /// the event once more, and "0" then parses.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            double output = 0;
            if (!double.TryParse((sender as TextBox).Text, out output))
                (sender as TextBox).Text = "0";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing to pv, so the caller keeps the step as it was.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbCurr1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCurr1 = new System.Windows.Forms.TextBox();
            this.txtVolt1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lbVolt1 = new System.Windows.Forms.Label();
            this.lbSRV1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSRV1 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCurr2 = new System.Windows.Forms.TextBox();
            this.txtVolt2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbCurr2 = new System.Windows.Forms.Label();
            this.lbVolt2 = new System.Windows.Forms.Label();
            this.txtSRV2 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lbSRV2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtTime
            // 
            this.txtTime.Location = new System.Drawing.Point(136, 19);
            this.txtTime.Margin = new System.Windows.Forms.Padding(4);
            this.txtTime.MaxLength = 10;
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new System.Drawing.Size(158, 26);
            this.txtTime.TabIndex = 0;
            this.txtTime.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "On Time";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(310, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 18);
            this.label2.TabIndex = 2;
            this.label2.Text = "( 0.010 - 20000 Sec )";
            // 
            // lbCurr1
            // 
            this.lbCurr1.AutoSize = true;
            this.lbCurr1.Location = new System.Drawing.Point(320, 130);
            this.lbCurr1.Name = "lbCurr1";
            this.lbCurr1.Size = new System.Drawing.Size(44, 18);
            this.lbCurr1.TabIndex = 5;
            this.lbCurr1.Text = "(A/A)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(69, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 18);
            this.label4.TabIndex = 4;
            this.label4.Text = "Current";
            // 
            // txtCurr1
            // 
            this.txtCurr1.Location = new System.Drawing.Point(146, 127);
            this.txtCurr1.Margin = new System.Windows.Forms.Padding(4);
            this.txtCurr1.MaxLength = 10;
            this.txtCurr1.Name = "txtCurr1";
            this.txtCurr1.Size = new System.Drawing.Size(158, 26);
            this.txtCurr1.TabIndex = 3;
            this.txtCurr1.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtVolt1
            // 
            this.txtVolt1.Location = new System.Drawing.Point(146, 26);
            this.txtVolt1.Margin = new System.Windows.Forms.Padding(4);
            this.txtVolt1.MaxLength = 10;
            this.txtVolt1.Name = "txtVolt1";
            this.txtVolt1.Size = new System.Drawing.Size(158, 26);
            this.txtVolt1.TabIndex = 1;
            this.txtVolt1.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(66, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 18);
            this.label5.TabIndex = 4;
            this.label5.Text = "Voltage";
            // 
            // lbVolt1
            // 
            this.lbVolt1.AutoSize = true;
            this.lbVolt1.Location = new System.Drawing.Point(320, 29);
            this.lbVolt1.Name = "lbVolt1";
            this.lbVolt1.Size = new System.Drawing.Size(44, 18);
            this.lbVolt1.TabIndex = 5;
            this.lbVolt1.Text = "(V/V)";
            // 
            // lbSRV1
            // 
            this.lbSRV1.AutoSize = true;
            this.lbSRV1.Location = new System.Drawing.Point(320, 80);
            this.lbSRV1.Name = "lbSRV1";
            this.lbSRV1.Size = new System.Drawing.Size(44, 18);
            this.lbSRV1.TabIndex = 8;
            this.lbSRV1.Text = "(V/V)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(87, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 18);
            this.label8.TabIndex = 7;
            this.label8.Text = "SRV";
            // 
            // txtSRV1
            // 
            this.txtSRV1.Location = new System.Drawing.Point(146, 77);
            this.txtSRV1.Margin = new System.Windows.Forms.Padding(4);
            this.txtSRV1.MaxLength = 10;
            this.txtSRV1.Name = "txtSRV1";
            this.txtSRV1.Size = new System.Drawing.Size(158, 26);
            this.txtSRV1.TabIndex = 2;
            this.txtSRV1.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtCurr1);
            this.groupBox1.Controls.Add(this.txtVolt1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lbCurr1);
            this.groupBox1.Controls.Add(this.lbVolt1);
            this.groupBox1.Controls.Add(this.txtSRV1);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.lbSRV1);
            this.groupBox1.Location = new System.Drawing.Point(12, 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(503, 172);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "CH1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtCurr2);
            this.groupBox2.Controls.Add(this.txtVolt2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.lbCurr2);
            this.groupBox2.Controls.Add(this.lbVolt2);
            this.groupBox2.Controls.Add(this.txtSRV2);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.lbSRV2);
            this.groupBox2.Location = new System.Drawing.Point(12, 255);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(503, 172);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "CH2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(66, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 18);
            this.label3.TabIndex = 4;
            this.label3.Text = "Voltage";
            // 
            // txtCurr2
            // 
            this.txtCurr2.Location = new System.Drawing.Point(146, 127);
            this.txtCurr2.Margin = new System.Windows.Forms.Padding(4);
            this.txtCurr2.MaxLength = 10;
            this.txtCurr2.Name = "txtCurr2";
            this.txtCurr2.Size = new System.Drawing.Size(158, 26);
            this.txtCurr2.TabIndex = 6;
            this.txtCurr2.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtVolt2
            // 
            this.txtVolt2.Location = new System.Drawing.Point(146, 26);
            this.txtVolt2.Margin = new System.Windows.Forms.Padding(4);
            this.txtVolt2.MaxLength = 10;
            this.txtVolt2.Name = "txtVolt2";
            this.txtVolt2.Size = new System.Drawing.Size(158, 26);
            this.txtVolt2.TabIndex = 4;
            this.txtVolt2.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(69, 130);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 18);
            this.label6.TabIndex = 4;
            this.label6.Text = "Current";
            // 
            // lbCurr2
            // 
            this.lbCurr2.AutoSize = true;
            this.lbCurr2.Location = new System.Drawing.Point(320, 130);
            this.lbCurr2.Name = "lbCurr2";
            this.lbCurr2.Size = new System.Drawing.Size(44, 18);
            this.lbCurr2.TabIndex = 5;
            this.lbCurr2.Text = "(A/A)";
            // 
            // lbVolt2
            // 
            this.lbVolt2.AutoSize = true;
            this.lbVolt2.Location = new System.Drawing.Point(320, 29);
            this.lbVolt2.Name = "lbVolt2";
            this.lbVolt2.Size = new System.Drawing.Size(44, 18);
            this.lbVolt2.TabIndex = 5;
            this.lbVolt2.Text = "(V/V)";
            // 
            // txtSRV2
            // 
            this.txtSRV2.Location = new System.Drawing.Point(146, 77);
            this.txtSRV2.Margin = new System.Windows.Forms.Padding(4);
            this.txtSRV2.MaxLength = 10;
            this.txtSRV2.Name = "txtSRV2";
            this.txtSRV2.Size = new System.Drawing.Size(158, 26);
            this.txtSRV2.TabIndex = 5;
            this.txtSRV2.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(87, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 18);
            this.label10.TabIndex = 7;
            this.label10.Text = "SRV";
            // 
            // lbSRV2
            // 
            this.lbSRV2.AutoSize = true;
            this.lbSRV2.Location = new System.Drawing.Point(320, 80);
            this.lbSRV2.Name = "lbSRV2";
            this.lbSRV2.Size = new System.Drawing.Size(44, 18);
            this.lbSRV2.TabIndex = 8;
            this.lbSRV2.Text = "(V/V)";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(301, 449);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 32);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(136, 449);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 32);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // EditProgram_CH2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(527, 493);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTime);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditProgram_CH2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Program";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
