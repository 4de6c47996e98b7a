/*
 * A three-box news editor form: each box has a title of up to 32 characters and text of up to 350.
 * Clicking the button requires text in box #1 and at least one title. It then packs each titled
 * box, in box order, into an in-memory body and writes news.kn in the working directory. That file
 * holds a 2-byte name length, the fixed name "Login Notice", a 2-byte body length and then the
 * body.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace KONews
{
    public class main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox2;

        #region News Box #1
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Box #1's title; the designer caps it at 32 characters, like the other two titles.
        /// </summary>
        private System.Windows.Forms.TextBox newsb1Title;
        private System.Windows.Forms.TextBox newsb1Text;
        #endregion

        #region News Box #2
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox newsb2Text;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox newsb2Title;
        #endregion

        #region News Box #3
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox newsb3Text;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox newsb3Title;
        #endregion
        private System.Windows.Forms.Button btn_createnews;

        /// <summary>
        /// Create Form
        /// </summary>
        public main()
        {
            // Builds the controls and hooks the button's Click to btn_createnews_Click and box
            // #3's DoubleClick to groupBox6_DoubleClick.
            InitializeComponent();
        }

        /// <summary>
        /// Create news..
        /// </summary>
        private void btn_createnews_Click(object sender, EventArgs e)
        {
            #region Check if there is something in Newsbox #1
            // Only box #1's text is checked, so boxes #2 and #3 may be written with a title and
            // empty text.
            if (newsb1Text.Text.Length == 0)
            {
                MessageBox.Show("Not much point in having a news screen with nothing in it is there?", "KONews - Error");
                return;
            }
            #endregion

            #region See how many news boxes are being used..
            // Filled from slot 0 in box order, so a box without a title leaves no gap. For
            // example, with titles only in boxes #1 and #3, slot 0 holds box #1, slot 1 holds box
            // #3 and slot 2 stays null.
            string[] newsTitles = new string[3];
            int ntitlecount = 0;
            string[] newsTexts = new string[3];

            // add news titles, each with its box's text...
            if (newsb1Title.Text.Length > 0)			// news box #1
            {
                newsTitles[ntitlecount] = newsb1Title.Text;
                // The post-increment comes after the title is stored at the same index, which
                // keeps each title paired with its own box's text.
                newsTexts[ntitlecount++] = newsb1Text.Text;
            }

            if (newsb2Title.Text.Length > 0)			// news box #2
            {
                newsTitles[ntitlecount] = newsb2Title.Text;
                newsTexts[ntitlecount++] = newsb2Text.Text;
            }

            if (newsb3Title.Text.Length > 0)			// news box #3
            {
                newsTitles[ntitlecount] = newsb3Title.Text;
                newsTexts[ntitlecount++] = newsb3Text.Text;
            }

            // error checking /fail safe checking
            if (ntitlecount == 0)
            {	// if there are no titles..
                MessageBox.Show("You need to enter at least 1 box title.", "KONews - Error");
                return;
            }
            #endregion

            #region File writing.
            // we have the title(s) and content
            // so create the file...
            MemoryStream mStream = new MemoryStream(4096);

            int textIndex = 0;

            // Null slots can only trail, so skipping them keeps textIndex in step with the titles.
            foreach (string s in newsTitles)
            {
                if (s == null)
                    continue;

                // title
                byte[] title1 = Encoding.Default.GetBytes(s);
                mStream.Write(title1, 0, title1.Length);
                // Each title is followed by the bytes 0x23 0x00 0x0A.
                mStream.WriteByte(0x23);
                mStream.WriteByte(0x00);
                mStream.WriteByte(0x0A);

                string content = newsTexts[textIndex++];

                // Splitting on '\n' alone leaves a trailing '\r' on each piece from CRLF text, so
                // "a\r\nb" yields "a\r" and "b". Each piece is followed by 0x0A 0x00.
                foreach (string s2 in content.Split('\n'))
                {
                    byte[] cont1 = Encoding.Default.GetBytes(s2);
                    mStream.Write(cont1, 0, cont1.Length);
                    mStream.WriteByte(0x0A);
                    mStream.WriteByte(0x00);
                }

                // The same three-byte marker also closes each entry after its text.
                mStream.WriteByte(0x23);
                mStream.WriteByte(0x00);
                mStream.WriteByte(0x0A);
            }

            byte[] filename = Encoding.Default.GetBytes("Login Notice");

            // FileMode.Create overwrites any existing news.kn.
            FileStream fs = new FileStream("news.kn", FileMode.Create);

            BinaryWriter bw = new BinaryWriter(fs);

            // BinaryWriter writes the short as 2 little-endian bytes.
            bw.Write((short)filename.Length);

            fs.Write(filename, 0, filename.Length);
            bw.Write((short)mStream.Length);

            bw.Flush();

            // GetBuffer returns the whole backing array, which can be longer than the data
            // written, so the count is taken from mStream.Length.
            fs.Write(mStream.GetBuffer(), 0, (int)mStream.Length);
            fs.Close();
            #endregion
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.newsb1Text = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.newsb1Title = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.newsb2Text = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.newsb2Title = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.newsb3Text = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.newsb3Title = new System.Windows.Forms.TextBox();
            this.btn_createnews = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.newsb1Text);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Location = new System.Drawing.Point(8, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(264, 134);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "News box #1";
            // 
            // newsb1Text
            // 
            this.newsb1Text.Location = new System.Drawing.Point(16, 66);
            this.newsb1Text.MaxLength = 350;
            this.newsb1Text.Multiline = true;
            this.newsb1Text.Name = "newsb1Text";
            this.newsb1Text.Size = new System.Drawing.Size(233, 58);
            this.newsb1Text.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.newsb1Title);
            this.groupBox3.Location = new System.Drawing.Point(16, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(233, 40);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Title";
            // 
            // newsb1Title
            // 
            this.newsb1Title.Location = new System.Drawing.Point(6, 14);
            this.newsb1Title.MaxLength = 32;
            this.newsb1Title.Name = "newsb1Title";
            this.newsb1Title.Size = new System.Drawing.Size(221, 20);
            this.newsb1Title.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.newsb2Text);
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Location = new System.Drawing.Point(8, 151);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(264, 134);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "News box #2";
            // 
            // newsb2Text
            // 
            this.newsb2Text.Location = new System.Drawing.Point(16, 66);
            this.newsb2Text.MaxLength = 350;
            this.newsb2Text.Multiline = true;
            this.newsb2Text.Name = "newsb2Text";
            this.newsb2Text.Size = new System.Drawing.Size(233, 58);
            this.newsb2Text.TabIndex = 1;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.newsb2Title);
            this.groupBox5.Location = new System.Drawing.Point(16, 19);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(233, 40);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Title";
            // 
            // newsb2Title
            // 
            this.newsb2Title.Location = new System.Drawing.Point(6, 14);
            this.newsb2Title.MaxLength = 32;
            this.newsb2Title.Name = "newsb2Title";
            this.newsb2Title.Size = new System.Drawing.Size(221, 20);
            this.newsb2Title.TabIndex = 0;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.newsb3Text);
            this.groupBox6.Controls.Add(this.groupBox7);
            this.groupBox6.Location = new System.Drawing.Point(8, 291);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(264, 134);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "News box #3";
            this.groupBox6.DoubleClick += new System.EventHandler(this.groupBox6_DoubleClick);
            // 
            // newsb3Text
            // 
            this.newsb3Text.Location = new System.Drawing.Point(16, 66);
            this.newsb3Text.MaxLength = 350;
            this.newsb3Text.Multiline = true;
            this.newsb3Text.Name = "newsb3Text";
            this.newsb3Text.Size = new System.Drawing.Size(233, 58);
            this.newsb3Text.TabIndex = 1;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.newsb3Title);
            this.groupBox7.Location = new System.Drawing.Point(16, 19);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(233, 40);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Title";
            // 
            // newsb3Title
            // 
            this.newsb3Title.Location = new System.Drawing.Point(6, 14);
            this.newsb3Title.MaxLength = 32;
            this.newsb3Title.Name = "newsb3Title";
            this.newsb3Title.Size = new System.Drawing.Size(221, 20);
            this.newsb3Title.TabIndex = 0;
            // 
            // btn_createnews
            // 
            this.btn_createnews.Location = new System.Drawing.Point(89, 431);
            this.btn_createnews.Name = "btn_createnews";
            this.btn_createnews.Size = new System.Drawing.Size(115, 23);
            this.btn_createnews.TabIndex = 4;
            this.btn_createnews.Text = "Create News File";
            this.btn_createnews.UseVisualStyleBackColor = true;
            this.btn_createnews.Click += new System.EventHandler(this.btn_createnews_Click);
            // 
            // main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 457);
            this.Controls.Add(this.btn_createnews);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "main";
            this.Text = "News Creator, Cysanor 2009";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Double-clicking box #3 only replaces the window caption with a fixed string.
        /// </summary>
        private void groupBox6_DoubleClick(object sender, EventArgs e)
        {
            this.Text = "KONews - Liek fish.";
        }
    }
}
