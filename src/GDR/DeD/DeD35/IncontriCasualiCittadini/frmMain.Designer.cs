namespace Zalmevo.GDR.DeD.DeD35.IncontriCasualiCittadini
{
    partial class frmMain
    {
        private System.Windows.Forms.GroupBox grpIncontro;
        private System.Windows.Forms.Label lblIncontroQuartiere;
        private System.Windows.Forms.Label lblIncontroAzione;
        private System.Windows.Forms.Button btnTira;
        private System.Windows.Forms.TextBox txtIncontro;
        private System.Windows.Forms.ComboBox comboIncontroQuartiere;
        private System.Windows.Forms.ComboBox comboIncontroInsediamento;
        private System.Windows.Forms.Label lblIncontroInsediamento;
        private System.Windows.Forms.Label lblIncontroLivello;
        private System.Windows.Forms.NumericUpDown nmrIncontroLivello;
        private System.Windows.Forms.Label lblIncontroFamosi;
        private System.Windows.Forms.ComboBox comboIncontroAzione;
        private System.Windows.Forms.ComboBox comboIncontroFamosi;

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
            this.grpIncontro = new System.Windows.Forms.GroupBox();
            this.lblIncontroLivello = new System.Windows.Forms.Label();
            this.nmrIncontroLivello = new System.Windows.Forms.NumericUpDown();
            this.lblIncontroFamosi = new System.Windows.Forms.Label();
            this.lblIncontroAzione = new System.Windows.Forms.Label();
            this.comboIncontroAzione = new System.Windows.Forms.ComboBox();
            this.comboIncontroFamosi = new System.Windows.Forms.ComboBox();
            this.lblIncontroQuartiere = new System.Windows.Forms.Label();
            this.txtIncontro = new System.Windows.Forms.TextBox();
            this.btnTira = new System.Windows.Forms.Button();
            this.comboIncontroQuartiere = new System.Windows.Forms.ComboBox();
            this.comboIncontroInsediamento = new System.Windows.Forms.ComboBox();
            this.lblIncontroInsediamento = new System.Windows.Forms.Label();
            this.grpIncontro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrIncontroLivello)).BeginInit();
            this.SuspendLayout();
            // 
            // grpIncontro
            // 
            this.grpIncontro.Controls.Add(this.lblIncontroLivello);
            this.grpIncontro.Controls.Add(this.nmrIncontroLivello);
            this.grpIncontro.Controls.Add(this.lblIncontroFamosi);
            this.grpIncontro.Controls.Add(this.lblIncontroAzione);
            this.grpIncontro.Controls.Add(this.comboIncontroAzione);
            this.grpIncontro.Controls.Add(this.comboIncontroFamosi);
            this.grpIncontro.Controls.Add(this.lblIncontroQuartiere);
            this.grpIncontro.Controls.Add(this.txtIncontro);
            this.grpIncontro.Controls.Add(this.btnTira);
            this.grpIncontro.Controls.Add(this.comboIncontroQuartiere);
            this.grpIncontro.Controls.Add(this.comboIncontroInsediamento);
            this.grpIncontro.Controls.Add(this.lblIncontroInsediamento);
            this.grpIncontro.Location = new System.Drawing.Point(12, 12);
            this.grpIncontro.Name = "grpIncontro";
            this.grpIncontro.Size = new System.Drawing.Size(325, 185);
            this.grpIncontro.TabIndex = 0;
            this.grpIncontro.TabStop = false;
            this.grpIncontro.Text = "Incontro casuale";
            // 
            // lblIncontroLivello
            // 
            this.lblIncontroLivello.AutoSize = true;
            this.lblIncontroLivello.Location = new System.Drawing.Point(6, 129);
            this.lblIncontroLivello.Name = "lblIncontroLivello";
            this.lblIncontroLivello.Size = new System.Drawing.Size(94, 13);
            this.lblIncontroLivello.TabIndex = 1;
            this.lblIncontroLivello.Text = "Livello medio party";
            // 
            // nmrIncontroLivello
            // 
            this.nmrIncontroLivello.Location = new System.Drawing.Point(131, 127);
            this.nmrIncontroLivello.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.nmrIncontroLivello.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nmrIncontroLivello.Name = "nmrIncontroLivello";
            this.nmrIncontroLivello.Size = new System.Drawing.Size(188, 20);
            this.nmrIncontroLivello.TabIndex = 2;
            this.nmrIncontroLivello.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblIncontroFamosi
            // 
            this.lblIncontroFamosi.AutoSize = true;
            this.lblIncontroFamosi.Location = new System.Drawing.Point(6, 103);
            this.lblIncontroFamosi.Name = "lblIncontroFamosi";
            this.lblIncontroFamosi.Size = new System.Drawing.Size(119, 13);
            this.lblIncontroFamosi.TabIndex = 1;
            this.lblIncontroFamosi.Text = "Particolarmente famosi?";
            // 
            // lblIncontroAzione
            // 
            this.lblIncontroAzione.AutoSize = true;
            this.lblIncontroAzione.Location = new System.Drawing.Point(6, 76);
            this.lblIncontroAzione.Name = "lblIncontroAzione";
            this.lblIncontroAzione.Size = new System.Drawing.Size(94, 13);
            this.lblIncontroAzione.TabIndex = 1;
            this.lblIncontroAzione.Text = "In cerca d'azione?";
            // 
            // comboIncontroAzione
            // 
            this.comboIncontroAzione.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIncontroAzione.FormattingEnabled = true;
            this.comboIncontroAzione.Location = new System.Drawing.Point(131, 73);
            this.comboIncontroAzione.Name = "comboIncontroAzione";
            this.comboIncontroAzione.Size = new System.Drawing.Size(188, 21);
            this.comboIncontroAzione.TabIndex = 5;
            // 
            // comboIncontroFamosi
            // 
            this.comboIncontroFamosi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIncontroFamosi.FormattingEnabled = true;
            this.comboIncontroFamosi.Location = new System.Drawing.Point(131, 100);
            this.comboIncontroFamosi.Name = "comboIncontroFamosi";
            this.comboIncontroFamosi.Size = new System.Drawing.Size(188, 21);
            this.comboIncontroFamosi.TabIndex = 4;
            // 
            // lblIncontroQuartiere
            // 
            this.lblIncontroQuartiere.AutoSize = true;
            this.lblIncontroQuartiere.Location = new System.Drawing.Point(6, 49);
            this.lblIncontroQuartiere.Name = "lblIncontroQuartiere";
            this.lblIncontroQuartiere.Size = new System.Drawing.Size(50, 13);
            this.lblIncontroQuartiere.TabIndex = 0;
            this.lblIncontroQuartiere.Text = "Quartiere";
            // 
            // txtIncontro
            // 
            this.txtIncontro.Location = new System.Drawing.Point(49, 153);
            this.txtIncontro.Name = "txtIncontro";
            this.txtIncontro.ReadOnly = true;
            this.txtIncontro.Size = new System.Drawing.Size(270, 20);
            this.txtIncontro.TabIndex = 3;
            // 
            // btnTira
            // 
            this.btnTira.Location = new System.Drawing.Point(6, 151);
            this.btnTira.Name = "btnTira";
            this.btnTira.Size = new System.Drawing.Size(37, 23);
            this.btnTira.TabIndex = 2;
            this.btnTira.Text = "Tira";
            this.btnTira.UseVisualStyleBackColor = true;
            // 
            // comboIncontroQuartiere
            // 
            this.comboIncontroQuartiere.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIncontroQuartiere.FormattingEnabled = true;
            this.comboIncontroQuartiere.Location = new System.Drawing.Point(131, 46);
            this.comboIncontroQuartiere.Name = "comboIncontroQuartiere";
            this.comboIncontroQuartiere.Size = new System.Drawing.Size(188, 21);
            this.comboIncontroQuartiere.TabIndex = 2;
            // 
            // comboIncontroInsediamento
            // 
            this.comboIncontroInsediamento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIncontroInsediamento.FormattingEnabled = true;
            this.comboIncontroInsediamento.Location = new System.Drawing.Point(131, 19);
            this.comboIncontroInsediamento.Name = "comboIncontroInsediamento";
            this.comboIncontroInsediamento.Size = new System.Drawing.Size(188, 21);
            this.comboIncontroInsediamento.TabIndex = 1;
            // 
            // lblIncontroInsediamento
            // 
            this.lblIncontroInsediamento.AutoSize = true;
            this.lblIncontroInsediamento.Location = new System.Drawing.Point(6, 22);
            this.lblIncontroInsediamento.Name = "lblIncontroInsediamento";
            this.lblIncontroInsediamento.Size = new System.Drawing.Size(70, 13);
            this.lblIncontroInsediamento.TabIndex = 0;
            this.lblIncontroInsediamento.Text = "Insediamento";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 208);
            this.Controls.Add(this.grpIncontro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Incontri casuali cittadini";
            this.grpIncontro.ResumeLayout(false);
            this.grpIncontro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrIncontroLivello)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
