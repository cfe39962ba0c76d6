namespace boostmic7
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            Micvolampbtn = new System.Windows.Forms.Button();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            errortxt = new System.Windows.Forms.RichTextBox();
            listBox1 = new System.Windows.Forms.ListBox();
            VolprogressBar1 = new CustomProgressBar();
            label2 = new System.Windows.Forms.Label();
            Micdeviceloadbtn = new System.Windows.Forms.Button();
            label3 = new System.Windows.Forms.Label();
            Upgradebtn = new System.Windows.Forms.Button();
            checkBox1 = new System.Windows.Forms.CheckBox();
            progressBar2 = new System.Windows.Forms.ProgressBar();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            pitchup = new System.Windows.Forms.Label();
            pitchdown = new System.Windows.Forms.Label();
            equalizercheckBox2 = new System.Windows.Forms.CheckBox();
            turbovolsertxt = new System.Windows.Forms.TextBox();
            Turbovolsetbtn = new System.Windows.Forms.Button();
            listBox2 = new System.Windows.Forms.ListBox();
            adpictureBox1 = new System.Windows.Forms.PictureBox();
            adchangebtn = new System.Windows.Forms.Button();
            realipaddrtxt = new System.Windows.Forms.TextBox();
            resetequalizerbutton1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)adpictureBox1).BeginInit();
            SuspendLayout();
            // 
            // Micvolampbtn
            // 
            Micvolampbtn.Location = new System.Drawing.Point(328, 12);
            Micvolampbtn.Name = "Micvolampbtn";
            Micvolampbtn.Size = new System.Drawing.Size(119, 23);
            Micvolampbtn.TabIndex = 0;
            Micvolampbtn.Text = "Mic Boost start";
            Micvolampbtn.UseVisualStyleBackColor = true;
            Micvolampbtn.Click += Micvolampbtn_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new System.Drawing.Point(12, 257);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(597, 181);
            pictureBox1.TabIndex = 1;
            pictureBox1.TabStop = false;
            // 
            // errortxt
            // 
            errortxt.Location = new System.Drawing.Point(615, 200);
            errortxt.Name = "errortxt";
            errortxt.Size = new System.Drawing.Size(311, 238);
            errortxt.TabIndex = 2;
            errortxt.Text = "";
            // 
            // listBox1
            // 
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 15;
            listBox1.Location = new System.Drawing.Point(453, 12);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(156, 109);
            listBox1.TabIndex = 3;
            // 
            // VolprogressBar1
            // 
            VolprogressBar1.Location = new System.Drawing.Point(328, 127);
            VolprogressBar1.Maximum = 500;
            VolprogressBar1.Name = "VolprogressBar1";
            VolprogressBar1.Size = new System.Drawing.Size(281, 24);
            VolprogressBar1.TabIndex = 8;
            VolprogressBar1.Tag = "";
            VolprogressBar1.Value = 100;
            VolprogressBar1.Click += progressBar1_Click;
            VolprogressBar1.MouseDown += progressBar1_MouseDown;
            VolprogressBar1.MouseMove += progressBar1_MouseMove;
            VolprogressBar1.MouseUp += progressBar1_MouseUp;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(328, 109);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(39, 15);
            label2.TabIndex = 9;
            label2.Text = "label2";
            // 
            // Micdeviceloadbtn
            // 
            Micdeviceloadbtn.Location = new System.Drawing.Point(328, 41);
            Micdeviceloadbtn.Name = "Micdeviceloadbtn";
            Micdeviceloadbtn.Size = new System.Drawing.Size(119, 23);
            Micdeviceloadbtn.TabIndex = 10;
            Micdeviceloadbtn.Text = "Mic Device Load";
            Micdeviceloadbtn.UseVisualStyleBackColor = true;
            Micdeviceloadbtn.Click += Micdeviceloadbtn_Click;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("맑은 고딕", 15F);
            label3.Location = new System.Drawing.Point(120, 215);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(187, 28);
            label3.TabIndex = 11;
            label3.Text = "www.jaltafen.example";
            label3.Click += label3_Click;
            // 
            // Upgradebtn
            // 
            Upgradebtn.Location = new System.Drawing.Point(328, 70);
            Upgradebtn.Name = "Upgradebtn";
            Upgradebtn.Size = new System.Drawing.Size(119, 23);
            Upgradebtn.TabIndex = 12;
            Upgradebtn.Text = "Upgrade check";
            Upgradebtn.UseVisualStyleBackColor = true;
            Upgradebtn.Click += Upgradebtn_Click;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new System.Drawing.Point(12, 224);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new System.Drawing.Size(94, 19);
            checkBox1.TabIndex = 13;
            checkBox1.Text = "wav imigizer";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // progressBar2
            // 
            progressBar2.Location = new System.Drawing.Point(328, 177);
            progressBar2.Maximum = 350;
            progressBar2.Name = "progressBar2";
            progressBar2.Size = new System.Drawing.Size(281, 23);
            progressBar2.TabIndex = 14;
            progressBar2.Click += progressBar2_Click;
            progressBar2.MouseDown += progressBar2_MouseDown;
            progressBar2.MouseMove += progressBar2_MouseMove;
            progressBar2.MouseUp += progressBar2_MouseUp;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(328, 159);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(39, 15);
            label4.TabIndex = 15;
            label4.Text = "label4";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(389, 159);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(78, 15);
            label5.TabIndex = 16;
            label5.Text = "original pitch";
            label5.Click += label5_Click;
            // 
            // pitchup
            // 
            pitchup.AutoSize = true;
            pitchup.Location = new System.Drawing.Point(473, 159);
            pitchup.Name = "pitchup";
            pitchup.Size = new System.Drawing.Size(19, 15);
            pitchup.TabIndex = 17;
            pitchup.Text = "▲";
            pitchup.Click += pitchup_Click;
            // 
            // pitchdown
            // 
            pitchdown.AutoSize = true;
            pitchdown.Location = new System.Drawing.Point(498, 159);
            pitchdown.Name = "pitchdown";
            pitchdown.Size = new System.Drawing.Size(19, 15);
            pitchdown.TabIndex = 18;
            pitchdown.Text = "▼";
            pitchdown.Click += pitchdown_Click;
            // 
            // equalizercheckBox2
            // 
            equalizercheckBox2.AutoSize = true;
            equalizercheckBox2.Location = new System.Drawing.Point(328, 217);
            equalizercheckBox2.Name = "equalizercheckBox2";
            equalizercheckBox2.Size = new System.Drawing.Size(74, 19);
            equalizercheckBox2.TabIndex = 21;
            equalizercheckBox2.Text = "equalizer";
            equalizercheckBox2.UseVisualStyleBackColor = true;
            equalizercheckBox2.CheckedChanged += equalizercheckBox2_CheckedChanged;
            // 
            // turbovolsertxt
            // 
            turbovolsertxt.Location = new System.Drawing.Point(432, 215);
            turbovolsertxt.Name = "turbovolsertxt";
            turbovolsertxt.Size = new System.Drawing.Size(76, 23);
            turbovolsertxt.TabIndex = 22;
            turbovolsertxt.Text = "3700";
            // 
            // Turbovolsetbtn
            // 
            Turbovolsetbtn.Location = new System.Drawing.Point(514, 215);
            Turbovolsetbtn.Name = "Turbovolsetbtn";
            Turbovolsetbtn.Size = new System.Drawing.Size(95, 23);
            Turbovolsetbtn.TabIndex = 23;
            Turbovolsetbtn.Text = "Turbo vol set";
            Turbovolsetbtn.UseVisualStyleBackColor = true;
            Turbovolsetbtn.Click += Turbovolsetbtn_Click;
            // 
            // listBox2
            // 
            listBox2.FormattingEnabled = true;
            listBox2.ItemHeight = 15;
            listBox2.Location = new System.Drawing.Point(730, 12);
            listBox2.Name = "listBox2";
            listBox2.Size = new System.Drawing.Size(196, 109);
            listBox2.TabIndex = 24;
            listBox2.SelectedIndexChanged += listBox2_SelectedIndexChanged;
            // 
            // adpictureBox1
            // 
            adpictureBox1.Location = new System.Drawing.Point(656, 144);
            adpictureBox1.Name = "adpictureBox1";
            adpictureBox1.Size = new System.Drawing.Size(270, 50);
            adpictureBox1.TabIndex = 25;
            adpictureBox1.TabStop = false;
            adpictureBox1.Click += adpictureBox1_Click;
            // 
            // adchangebtn
            // 
            adchangebtn.Location = new System.Drawing.Point(615, 115);
            adchangebtn.Name = "adchangebtn";
            adchangebtn.Size = new System.Drawing.Size(75, 23);
            adchangebtn.TabIndex = 26;
            adchangebtn.Text = "adchange";
            adchangebtn.UseVisualStyleBackColor = true;
            adchangebtn.Click += adchangebtn_Click;
            // 
            // realipaddrtxt
            // 
            realipaddrtxt.Location = new System.Drawing.Point(615, 86);
            realipaddrtxt.Name = "realipaddrtxt";
            realipaddrtxt.Size = new System.Drawing.Size(109, 23);
            realipaddrtxt.TabIndex = 27;
            // 
            // resetequalizerbutton1
            // 
            resetequalizerbutton1.Location = new System.Drawing.Point(218, 189);
            resetequalizerbutton1.Name = "resetequalizerbutton1";
            resetequalizerbutton1.Size = new System.Drawing.Size(104, 23);
            resetequalizerbutton1.TabIndex = 28;
            resetequalizerbutton1.Text = "ResetEquailzer";
            resetequalizerbutton1.UseVisualStyleBackColor = true;
            resetequalizerbutton1.Click += resetequalizerbutton1_Click;
            // 
            // Form1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(940, 450);
            Controls.Add(resetequalizerbutton1);
            Controls.Add(realipaddrtxt);
            Controls.Add(adchangebtn);
            Controls.Add(adpictureBox1);
            Controls.Add(listBox2);
            Controls.Add(Turbovolsetbtn);
            Controls.Add(turbovolsertxt);
            Controls.Add(equalizercheckBox2);
            Controls.Add(pitchdown);
            Controls.Add(pitchup);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(progressBar2);
            Controls.Add(checkBox1);
            Controls.Add(Upgradebtn);
            Controls.Add(label3);
            Controls.Add(Micdeviceloadbtn);
            Controls.Add(label2);
            Controls.Add(VolprogressBar1);
            Controls.Add(listBox1);
            Controls.Add(errortxt);
            Controls.Add(pictureBox1);
            Controls.Add(Micvolampbtn);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "Form1";
            Text = "BoostMic7  jaltafen.example";
            FormClosing += Form1_FormClosing;
            Load += Form1_Load;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)adpictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.Button Micvolampbtn;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox errortxt;
        private System.Windows.Forms.ListBox listBox1;
        public CustomProgressBar VolprogressBar1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button Micdeviceloadbtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Upgradebtn;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label pitchup;
        private System.Windows.Forms.Label pitchdown;
        private System.Windows.Forms.CheckBox equalizercheckBox2;
        private System.Windows.Forms.TextBox turbovolsertxt;
        private System.Windows.Forms.Button Turbovolsetbtn;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.Button adchangebtn;
        public System.Windows.Forms.PictureBox adpictureBox1;
        public System.Windows.Forms.TextBox realipaddrtxt;
        private System.Windows.Forms.Button resetequalizerbutton1;
    }
}
