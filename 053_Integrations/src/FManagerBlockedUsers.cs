/*
 * Dialog for editing the list of user names whose print jobs are ignored, plus a flag that turns
 * this blocking on. The caller passes the flag and the starting names to the constructor, shows
 * the form, then reads EnableBlockUser and BlockedUserList back. Names live in blockedList:
 * AddUser and RemoveUser edit it and call LoadConfig to rebuild the list box from it, and
 * FormConfig enables or clears the controls according to the check box. The flag is copied back
 * only by SaveConfig when OK is clicked, while list edits take effect at once.
 */
#region Using
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using System.Data.OleDb;
using System.Management;
using System.Xml.Serialization;

using JalvaTec.Core;
using JalvaTec.Core.Logs;
using JalvaTec.Core.Globalization;

using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using System.Timers;
#endregion

/// <summary>
/// Form para o gerenciamento de usuários cujos jobs de impressão são bloqueados
/// </summary>
public class FManagerBlockedUsers : System.Windows.Forms.Form
{
#region Atributos

	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.GroupBox groupBox2;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.PictureBox pictureBox1;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox txtNewUser;
	private System.Windows.Forms.Button btnAdd;
	private System.Windows.Forms.Button btnRemove;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.CheckBox cbxEnabled;
	/// <summary>
	/// Variável de designer necessária.
	/// </summary>
	private System.ComponentModel.Container components = null;

    /// <summary>
    /// Enabled flag as received from the caller; only SaveConfig changes it, on OK, so closing with
    /// Cancel keeps the value passed to the constructor.
    /// </summary>
    private bool _blockedUsersEnabled;

#region Getters/Setters

    /// <summary>
    /// Retorna a lista de usuários bloqueados
    /// </summary>
    public string[] BlockedUserList 
    {
        get 
        {
            // ToArray returns a new array, so callers cannot change blockedList through it; empty
            // entries, such as the one from the parameterless constructor, are included.
            return blockedList.ToArray();
        }
    }
        
    /// <summary>
    /// Recorre se o bloqueio de usuários está ativo
    /// </summary>
    public bool EnableBlockUser 
    {
        get 
        {
            return _blockedUsersEnabled;
        }
    }
#endregion

#endregion


#region Construtor/Destrutor

    /// <summary>
    /// Construtor da classe
    /// </summary>
    /// <param name="blockedEnable">Se o bloqueio está habilitado</param>
    /// <param name="usersBlocked">Lista de usuários bloqueados</param>
    public FManagerBlockedUsers(bool blockedEnable, string[] usersBlocked)
    {
        JalvaTec.Core.Win32.GlobalizationForms.LocalizeResources(this);
		InitializeComponent();        
        
        // blockedList is the only source the list box is rebuilt from; List.AddRange throws if
        // usersBlocked is null.
        blockedList = new List<string>();
        blockedList.AddRange(usersBlocked);
        _blockedUsersEnabled = blockedEnable;
	}

    /// <summary>
    /// Construtor da Classe
    /// </summary>
    public FManagerBlockedUsers()
        : this(false, new string[] { "" })
    {
        // The chained call passes an array holding one empty string, which LoadConfig never shows,
        // so this form opens with blocking off and an empty list.
        JalvaTec.Core.Win32.GlobalizationForms.LocalizeResources(this);
    }

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

#endregion

#region Private Methods

    /// <summary>
    /// Configura o comportamento dos campos do form
    /// </summary>
    private void FormConfig()
    {
        // Unchecking clears only the displayed items; blockedList keeps its names, so checking
        // again brings them back through LoadConfig.
        if (cbxEnabled.Checked)
        {
            txtNewUser.Enabled = true;
            lstUsers.Enabled = true;
            btnAdd.Enabled = true;
            btnRemove.Enabled = true;            
        }
        else
        {
            lstUsers.Items.Clear();
            txtNewUser.Enabled = false;
            lstUsers.Enabled = false;
            btnAdd.Enabled = false;
            btnRemove.Enabled = false;
        }
    }

    /// <summary>
    /// Remove um item da lista
    /// </summary>
    private void RemoveUser()
    {
        if (lstUsers.SelectedItems.Count > 0)
        {
            // List.Remove deletes the first entry equal to the selected text; the list box is then
            // rebuilt so the display matches blockedList.
            blockedList.Remove(lstUsers.SelectedItem.ToString());
            LoadConfig();
        }
    }

    /// <summary>
    /// Salva a configuração do form
    /// </summary>
    private void SaveConfig()    
    {
        // Only the flag is stored here, because AddUser and RemoveUser already wrote the names
        // into blockedList as they were edited.
        _blockedUsersEnabled = cbxEnabled.Checked;
    }

    /// <summary>
    /// Adiciona um item na lista
    /// </summary>
    private void AddUser()
    {
        // Callers run ValidateUser first; the text is added as typed, with no trimming or case
        // change.
        blockedList.Add(txtNewUser.Text);
        LoadConfig();
    }

    /// <summary>
    /// Valida os requisitos do novo usuário a ser adicionado
    /// </summary>
    /// <returns></returns>
    private bool ValidateUser()
    {
        // IsNullOrEmpty rejects an empty box but lets a name made only of spaces through.
        if (String.IsNullOrEmpty(txtNewUser.Text))
        {
            MessageBox.Show(ResourceHelper.GetString("NoSuchUserName"), "JalvaTec", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        // Duplicates are checked against the displayed items, which mirror the non-empty entries
        // of blockedList; the comparison is exact and case-sensitive, so "ABC" and "abc" are both
        // accepted.
        for(int i = 0 ; i < lstUsers.Items.Count ; i++)
        {
            if (lstUsers.Items[i].ToString() == txtNewUser.Text)
            {
                MessageBox.Show(ResourceHelper.GetString("UserAlreadyRegistered"), "JalvaTec", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtNewUser.Focus();
                return false;
            }
        }
        return true;
    }
        
    /// <summary>
    /// Carrega as configurações do form
    /// </summary>
    private void LoadConfig()        
    {        
        
        lstUsers.Items.Clear();
        foreach (string user in blockedList)
        {
            // Empty strings stay in blockedList but are never shown, which hides the placeholder
            // entry from the parameterless constructor.
            if (user != "")
            {
                lstUsers.Items.Add(user);
            }
        }                
    }    
#endregion


    private ListBox lstUsers;

    /// <summary>
    /// Working copy of the blocked names, edited in place and exposed through BlockedUserList.
    /// </summary>
    private List<string> blockedList;
    
#region Métodos designer

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FManagerBlockedUsers));
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.txtNewUser = new System.Windows.Forms.TextBox();
		this.btnAdd = new System.Windows.Forms.Button();
		this.btnRemove = new System.Windows.Forms.Button();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.btnCancel = new System.Windows.Forms.Button();
		this.btnOK = new System.Windows.Forms.Button();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.cbxEnabled = new System.Windows.Forms.CheckBox();
		this.lstUsers = new System.Windows.Forms.ListBox();
		((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).BeginInit();
		this.SuspendLayout();
		// 
		// groupBox1
		// 
		this.groupBox1.Location = new System.Drawing.Point(8, 56);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(296, 8);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		// 
		// txtNewUser
		// 
		this.txtNewUser.Location = new System.Drawing.Point(8, 96);
		this.txtNewUser.Name = "txtNewUser";
		this.txtNewUser.Size = new System.Drawing.Size(208, 20);
		this.txtNewUser.TabIndex = 3;
		// 
		// btnAdd
		// 
		this.btnAdd.Location = new System.Drawing.Point(224, 96);
		this.btnAdd.Name = "btnAdd";
		this.btnAdd.Size = new System.Drawing.Size(75, 21);
		this.btnAdd.TabIndex = 4;
		this.btnAdd.Tag = "Add";
		this.btnAdd.Text = "Adicionar";
		this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
		// 
		// btnRemove
		// 
		this.btnRemove.Location = new System.Drawing.Point(224, 144);
		this.btnRemove.Name = "btnRemove";
		this.btnRemove.Size = new System.Drawing.Size(75, 21);
		this.btnRemove.TabIndex = 7;
		this.btnRemove.Tag = "Remove";
		this.btnRemove.Text = "Remover";
		this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
		// 
		// groupBox2
		// 
		this.groupBox2.Location = new System.Drawing.Point(8, 264);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new System.Drawing.Size(296, 8);
		this.groupBox2.TabIndex = 8;
		this.groupBox2.TabStop = false;
		// 
		// btnCancel
		// 
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.btnCancel.Location = new System.Drawing.Point(232, 280);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 21);
		this.btnCancel.TabIndex = 10;
		this.btnCancel.Tag = "Cancel";
		this.btnCancel.Text = "Cancelar";
		// 
		// btnOK
		// 
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.btnOK.Location = new System.Drawing.Point(152, 280);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 21);
		this.btnOK.TabIndex = 9;
		this.btnOK.Tag = "OK";
		this.btnOK.Text = "OK";
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// pictureBox1
		// 
		this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
		this.pictureBox1.Location = new System.Drawing.Point(24, 16);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(40, 40);
		this.pictureBox1.TabIndex = 11;
		this.pictureBox1.TabStop = false;
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(72, 16);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(208, 32);
		this.label1.TabIndex = 0;
		this.label1.Tag = "UsersIgnoreJobs";
		this.label1.Text = "Ignora os jobs de impressão dos usuários cadastrados.";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(8, 120);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(296, 16);
		this.label2.TabIndex = 5;
		this.label2.Tag = "AllCaracter";
		this.label2.Text = "O caracter * indica todos. Ex: [Teste*]";
		this.label2.Click += new System.EventHandler(this.label2_Click);
		// 
		// cbxEnabled
		// 
		this.cbxEnabled.Location = new System.Drawing.Point(9, 72);
		this.cbxEnabled.Name = "cbxEnabled";
		this.cbxEnabled.Size = new System.Drawing.Size(296, 16);
		this.cbxEnabled.TabIndex = 2;
		this.cbxEnabled.Tag = "BlockedUsersEnabled";
		this.cbxEnabled.Text = "Habilitar o bloqueio de usuários";
		this.cbxEnabled.CheckedChanged += new System.EventHandler(this.cbxEnabled_CheckedChanged);
		// 
		// lstUsers
		// 
		this.lstUsers.FormattingEnabled = true;
		this.lstUsers.Location = new System.Drawing.Point(8, 139);
		this.lstUsers.Name = "lstUsers";
		this.lstUsers.Size = new System.Drawing.Size(208, 121);
		this.lstUsers.TabIndex = 12;
		// 
		// FManagerBlockedUsers
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(314, 311);
		this.Controls.Add(this.lstUsers);
		this.Controls.Add(this.cbxEnabled);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.pictureBox1);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.groupBox2);
		this.Controls.Add(this.btnRemove);
		this.Controls.Add(this.btnAdd);
		this.Controls.Add(this.txtNewUser);
		this.Controls.Add(this.groupBox1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FManagerBlockedUsers";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Tag = "ManagerUsers";
		this.Text = "Gerenciar usuários desabilitados";
		this.Load += new System.EventHandler(this.FManagerBlockedUsers_Load);
		((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
#endregion

#region Eventos - Métodos

    private void FManagerBlockedUsers_Load(object sender, EventArgs e)
    {
        JalvaTec.Core.Win32.GlobalizationForms.LocalizeResources(this);
        
        // Setting Checked to true raises CheckedChanged, whose handler already runs LoadConfig and
        // FormConfig; the explicit calls here also cover the case where the value does not change
        // and no event fires.
        if (_blockedUsersEnabled)
        {
            cbxEnabled.Checked = true;                        
            LoadConfig();
        }
        else 
        {
            cbxEnabled.Checked = false;
        }
        // FormConfig runs last so the controls start disabled and the list empty when blocking is
        // off.
        FormConfig();
    }

    private void cbxEnabled_CheckedChanged(object sender, System.EventArgs e)
    {
        // LoadConfig fills the box first; FormConfig then either enables it or clears it again
        // when the box was unchecked.
        LoadConfig();
        FormConfig();
    }

    private void btnRemove_Click(object sender, System.EventArgs e)
    {
        RemoveUser();
    }

    private void btnAdd_Click(object sender, System.EventArgs e)
    {
        if (ValidateUser())
        {
            AddUser();
            // Setting Text to null empties the box for the next entry; this runs only after
            // validation passed.
            txtNewUser.Text = null;
        }
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
        // btnOK has DialogResult OK, so the dialog closes after this handler; btnCancel has no
        // handler, so Cancel does not save the flag.
        SaveConfig();
    }

    private void label2_Click(object sender, EventArgs e)
    {
        
    }
#endregion

}
