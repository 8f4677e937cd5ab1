namespace Program_Software
{
    partial class EditOnline_CH1
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            txtCurr1 = new System.Windows.Forms.TextBox();
            txtVolt1 = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            lbCurr1 = new System.Windows.Forms.Label();
            lbVolt1 = new System.Windows.Forms.Label();
            btnCancel = new System.Windows.Forms.Button();
            btnSave = new System.Windows.Forms.Button();
            cmbUnit = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            txtTime = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(txtCurr1);
            groupBox1.Controls.Add(txtVolt1);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(lbCurr1);
            groupBox1.Controls.Add(lbVolt1);
            groupBox1.Location = new System.Drawing.Point(12, 97);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(503, 126);
            groupBox1.TabIndex = 18;
            groupBox1.TabStop = false;
            groupBox1.Text = "Output";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(44, 32);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(62, 18);
            label5.TabIndex = 16;
            label5.Text = "Voltage";
            // 
            // txtCurr1
            // 
            txtCurr1.Location = new System.Drawing.Point(124, 78);
            txtCurr1.Margin = new System.Windows.Forms.Padding(4);
            txtCurr1.MaxLength = 10;
            txtCurr1.Name = "txtCurr1";
            txtCurr1.Size = new System.Drawing.Size(204, 26);
            txtCurr1.TabIndex = 4;
            txtCurr1.TextChanged += new System.EventHandler(txt_TextChanged);
            // 
            // txtVolt1
            // 
            txtVolt1.Location = new System.Drawing.Point(124, 29);
            txtVolt1.Margin = new System.Windows.Forms.Padding(4);
            txtVolt1.MaxLength = 10;
            txtVolt1.Name = "txtVolt1";
            txtVolt1.Size = new System.Drawing.Size(204, 26);
            txtVolt1.TabIndex = 3;
            txtVolt1.TextChanged += new System.EventHandler(txt_TextChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(47, 81);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(59, 18);
            label4.TabIndex = 15;
            label4.Text = "Current";
            // 
            // lbCurr1
            // 
            lbCurr1.AutoSize = true;
            lbCurr1.Location = new System.Drawing.Point(335, 81);
            lbCurr1.Name = "lbCurr1";
            lbCurr1.Size = new System.Drawing.Size(44, 18);
            lbCurr1.TabIndex = 18;
            lbCurr1.Text = "(A/A)";
            // 
            // lbVolt1
            // 
            lbVolt1.AutoSize = true;
            lbVolt1.Location = new System.Drawing.Point(335, 32);
            lbVolt1.Name = "lbVolt1";
            lbVolt1.Size = new System.Drawing.Size(44, 18);
            lbVolt1.TabIndex = 17;
            lbVolt1.Text = "(V/V)";
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(301, 240);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 32);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnSave
            // 
            btnSave.Location = new System.Drawing.Point(136, 240);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(75, 32);
            btnSave.TabIndex = 7;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += new System.EventHandler(btnSave_Click);
            // 
            // cmbUnit
            // 
            cmbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbUnit.FormattingEnabled = true;
            cmbUnit.Items.AddRange(new object[] { "hr", "min", "sec" });
            cmbUnit.Location = new System.Drawing.Point(136, 62);
            cmbUnit.Name = "cmbUnit";
            cmbUnit.Size = new System.Drawing.Size(204, 26);
            cmbUnit.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(44, 65);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(74, 18);
            label1.TabIndex = 24;
            label1.Text = "Time Unit";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(31, 18);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(87, 18);
            label2.TabIndex = 23;
            label2.Text = "Time Value";
            // 
            // txtTime
            // 
            txtTime.Location = new System.Drawing.Point(136, 15);
            txtTime.Margin = new System.Windows.Forms.Padding(4);
            txtTime.MaxLength = 10;
            txtTime.Name = "txtTime";
            txtTime.Size = new System.Drawing.Size(204, 26);
            txtTime.TabIndex = 1;
            txtTime.TextChanged += new System.EventHandler(txt_TextChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(347, 18);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(94, 18);
            label3.TabIndex = 19;
            label3.Text = "(0.1~20000)";
            // 
            // EditOnline_CH1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(527, 290);
            Controls.Add(label3);
            Controls.Add(cmbUnit);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(txtTime);
            Controls.Add(btnCancel);
            Controls.Add(btnSave);
            Controls.Add(groupBox1);
            Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditOnline_CH1";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Edit Online Test";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCurr1;
        private System.Windows.Forms.TextBox txtVolt1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbCurr1;
        private System.Windows.Forms.Label lbVolt1;
        private System.Windows.Forms.ComboBox cmbUnit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.Label label3;
    }
}
