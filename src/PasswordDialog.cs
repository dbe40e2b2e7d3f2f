/*
 * A dialog asking for a protected document's password, typed masked and read back through
 * Password.
 */
using System.Windows.Forms;

internal class PasswordDialog : System.Windows.Forms.Form
{
    private Label lblPassword;
    private TextBox txtPassword;
    private Button btnOK;
    private Button btnCancel;

    public PasswordDialog()
    {
        InitializeComponent();
    }

    public string Password
    {
        get { return txtPassword.Text; }
    }

    private void InitializeComponent()
    {
        this.lblPassword = new System.Windows.Forms.Label();
        this.txtPassword = new System.Windows.Forms.TextBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblPassword
        // 
        this.lblPassword.AutoSize = true;
        this.lblPassword.Location = new System.Drawing.Point(12, 15);
        this.lblPassword.Name = "lblPassword";
        this.lblPassword.Text = "The document is protected. Password:";
        // 
        // txtPassword
        // 
        this.txtPassword.Location = new System.Drawing.Point(12, 40);
        this.txtPassword.Name = "txtPassword";
        this.txtPassword.Size = new System.Drawing.Size(290, 20);
        this.txtPassword.UseSystemPasswordChar = true;
        // 
        // btnOK
        // 
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(146, 75);
        this.btnOK.Name = "btnOK";
        this.btnOK.Text = "OK";
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(227, 75);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Text = "Cancel";
        // 
        // PasswordDialog
        // 
        this.AcceptButton = this.btnOK;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(314, 110);
        this.Controls.Add(this.lblPassword);
        this.Controls.Add(this.txtPassword);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PasswordDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Password";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
