/*
 * Dialog that edits a list of printer names. The constructor copies the given array into
 * blockedList, the Load handler localizes the form and fills the list box from it, and Add and
 * Remove change blockedList and then redraw the box. Edits go straight into blockedList, so
 * BlockedUserList returns them whichever button closed the form, and the caller must check the
 * DialogResult before using them.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JalvaTec.Core.Globalization;
#endregion

/// <summary>
/// Form para o gerenciamento das impressoras cujos jobs de impressão são ignorados pela
/// integração ERP. The list is kept as given (empty entries are not shown) and returned by
/// BlockedUserList, named like the users form that the SAP settings dialog uses beside it.
/// </summary>
public class FManagerBlockedPrinters : System.Windows.Forms.Form
{
#region Atributos

    private Label label1;
    private TextBox txtNewPrinter;
    private Button btnAdd;
    private Button btnRemove;
    private ListBox lstPrinters;
    private Button btnOK;
    private Button btnCancel;

    private List<string> blockedList;

    /// <summary>
    /// Retorna a lista de impressoras bloqueadas
    /// </summary>
    public string[] BlockedUserList
    {
        // Returns a new array on each read, so changes made to it do not reach the form.
        get { return blockedList.ToArray(); }
    }

#endregion

#region Construtor

    /// <summary>
    /// Construtor da classe
    /// </summary>
    /// <param name="printersBlocked">Lista de impressoras bloqueadas</param>
    public FManagerBlockedPrinters(string[] printersBlocked)
    {
        InitializeComponent();

        // Copying into a new list leaves the caller's array untouched, and a null array gives an
        // empty list.
        blockedList = new List<string>();
        if (printersBlocked != null)
            blockedList.AddRange(printersBlocked);
    }

#endregion

#region Private Methods

    /// <summary>
    /// Rebuilds the box from blockedList; empty strings stay in the list and are returned, but are
    /// never shown.
    /// </summary>
    private void LoadConfig()
    {
        lstPrinters.Items.Clear();
        foreach (string printer in blockedList)
        {
            if (printer != "")
                lstPrinters.Items.Add(printer);
        }
    }

    private void InitializeComponent()
    {
        this.label1 = new Label();
        this.txtNewPrinter = new TextBox();
        this.btnAdd = new Button();
        this.btnRemove = new Button();
        this.lstPrinters = new ListBox();
        this.btnOK = new Button();
        this.btnCancel = new Button();
        this.SuspendLayout();

        this.label1.Location = new System.Drawing.Point(8, 12);
        this.label1.Size = new System.Drawing.Size(296, 32);
        this.label1.Tag = "PrintersIgnoreJobs";
        this.label1.Text = "Ignora os jobs de impressão das impressoras cadastradas.";

        this.txtNewPrinter.Location = new System.Drawing.Point(8, 52);
        this.txtNewPrinter.Size = new System.Drawing.Size(208, 20);
        this.txtNewPrinter.TabIndex = 1;

        this.btnAdd.Location = new System.Drawing.Point(224, 52);
        this.btnAdd.Size = new System.Drawing.Size(75, 21);
        this.btnAdd.TabIndex = 2;
        this.btnAdd.Tag = "Add";
        this.btnAdd.Text = "Adicionar";
        this.btnAdd.Click += new EventHandler(this.btnAdd_Click);

        this.lstPrinters.Location = new System.Drawing.Point(8, 80);
        this.lstPrinters.Size = new System.Drawing.Size(208, 121);
        this.lstPrinters.TabIndex = 3;

        this.btnRemove.Location = new System.Drawing.Point(224, 80);
        this.btnRemove.Size = new System.Drawing.Size(75, 21);
        this.btnRemove.TabIndex = 4;
        this.btnRemove.Tag = "Remove";
        this.btnRemove.Text = "Remover";
        this.btnRemove.Click += new EventHandler(this.btnRemove_Click);

        this.btnOK.DialogResult = DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(144, 212);
        this.btnOK.Size = new System.Drawing.Size(75, 21);
        this.btnOK.TabIndex = 5;
        this.btnOK.Tag = "OK";
        this.btnOK.Text = "OK";

        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(224, 212);
        this.btnCancel.Size = new System.Drawing.Size(75, 21);
        this.btnCancel.TabIndex = 6;
        this.btnCancel.Tag = "Cancel";
        this.btnCancel.Text = "Cancelar";

        this.AcceptButton = this.btnOK;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(310, 244);
        this.Controls.AddRange(new Control[] { this.label1, this.txtNewPrinter, this.btnAdd, this.lstPrinters, this.btnRemove, this.btnOK, this.btnCancel });
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Tag = "ManagerPrinters";
        this.Text = "Gerenciar impressoras desabilitadas";
        this.Load += new EventHandler(this.FManagerBlockedPrinters_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

#endregion

#region Eventos - Métodos

    private void FManagerBlockedPrinters_Load(object sender, EventArgs e)
    {
        JalvaTec.Core.Win32.GlobalizationForms.LocalizeResources(this);
        LoadConfig();
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
        if (String.IsNullOrEmpty(txtNewPrinter.Text))
            return;
        // Checks only the shown items, with exact case-sensitive equality, so "P1" and "p1" can
        // both be added.
        if (lstPrinters.Items.Contains(txtNewPrinter.Text))
        {
            MessageBox.Show(ResourceHelper.GetString("PrinterAlreadyRegistered"), "JalvaTec", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            txtNewPrinter.Focus();
            return;
        }
        blockedList.Add(txtNewPrinter.Text);
        txtNewPrinter.Text = null;
        LoadConfig();
    }

    private void btnRemove_Click(object sender, EventArgs e)
    {
        if (lstPrinters.SelectedItem == null)
            return;
        // List.Remove drops only the first equal entry.
        blockedList.Remove(lstPrinters.SelectedItem.ToString());
        LoadConfig();
    }

#endregion
}
