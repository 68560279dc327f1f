namespace Biometric.Forms
{
    partial class frmPatch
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
            this.RtbMessage = new System.Windows.Forms.RichTextBox();
            this.btnPatch = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // RtbMessage
            // 
            this.RtbMessage.Location = new System.Drawing.Point(2, 2);
            this.RtbMessage.Name = "RtbMessage";
            this.RtbMessage.ReadOnly = true;
            this.RtbMessage.Size = new System.Drawing.Size(465, 219);
            this.RtbMessage.TabIndex = 3;
            this.RtbMessage.Text = "";
            // 
            // btnPatch
            // 
            this.btnPatch.BackColor = System.Drawing.SystemColors.Control;
            this.btnPatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPatch.Location = new System.Drawing.Point(353, 226);
            this.btnPatch.Name = "btnPatch";
            this.btnPatch.Size = new System.Drawing.Size(113, 30);
            this.btnPatch.TabIndex = 2;
            this.btnPatch.Text = "&Patch";
            this.btnPatch.UseVisualStyleBackColor = false;
            this.btnPatch.Click += new System.EventHandler(this.btnPatch_Click);
            // 
            // frmPatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(471, 261);
            this.Controls.Add(this.RtbMessage);
            this.Controls.Add(this.btnPatch);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmPatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Patch";
            this.Load += new System.EventHandler(this.frmPatch_Load);
            this.ResumeLayout(false);

        }

        #endregion
        internal System.Windows.Forms.RichTextBox RtbMessage;
        internal System.Windows.Forms.Button btnPatch;
    }
}
