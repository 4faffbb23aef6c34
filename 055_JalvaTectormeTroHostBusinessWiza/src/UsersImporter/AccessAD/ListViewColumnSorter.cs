using System;
using System.Collections;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
	/// <summary>
	/// Classe para implementar a ordenação das colunas no list.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		#region Atributos
		/// <summary>
		/// Variável que determina qual coluna sera ordenada.
		/// </summary>
		private int _columnToSort;
		/// <summary>
		/// Variável que determina ordem de ordenação.
		/// </summary>
		private SortOrder _orderOfSort;
		/// <summary>
		/// Comparador usado nas demais colunas.
		/// </summary>
		private NumberCaseInsensitiveComparer ObjectCompare;
		/// <summary>
		/// Comparador usado na primeira coluna.
		/// </summary>
		private ImageTextComparer FirstObjectCompare;
		#endregion

		#region Construtor
		/// <summary>
		/// Constructor.
		/// </summary>
		public ListViewColumnSorter()
		{
			// Inicializa a primeira coluna para .
			this._columnToSort = 0;

			// Inicializa ordem de ordenação como ascendente.
			this._orderOfSort = SortOrder.Ascending;

			// Inicializa  comparação CaseInsensitiveComparer .
			this.ObjectCompare = new NumberCaseInsensitiveComparer();
			// The first column is compared by image and then text so groups and users stay apart.
			this.FirstObjectCompare = new ImageTextComparer();
		}
		#endregion

		#region Métodos
		/// <summary>
		/// Metodo responsavel por comparar os itens.
		/// </summary>
		/// <param name="x">Item 1.</param>
		/// <param name="y">Item 2.</param>
		/// <returns>Retorna um inteiro.</returns>
		public int Compare(Object x, Object y) 
		{
            int compareResult;

            ListViewItem listviewX, listviewY;

			// Comparar os dois objetos.
			if (this._columnToSort ==  0) 
			{
				// Column 0 hands the whole items to the image comparer.
				compareResult = this.FirstObjectCompare.Compare(x, y);
			}
			else
			{
				//Converter os objetos para objetos ListViewItems.
				listviewX = (ListViewItem)x;
				listviewY = (ListViewItem)y;

				// Comparar os dois itens.
				try
				{
					// An item without this subitem throws; the pair is then reported as less, so
					// ordering of such items is not consistent.
					compareResult = ObjectCompare.Compare(listviewX.SubItems[_columnToSort].Text, listviewY.SubItems[_columnToSort].Text);
				}
				catch(Exception)
				{
					// Returning here skips the descending inversion below.
					return -1;
				}
			}
			// Calcular o resultado dependendo do método de ordenação.
			if (_orderOfSort == SortOrder.Ascending)
			{
				// Se o método de ordenação é ascendente o resultado fica igual.
				return compareResult;
			}
			else if (_orderOfSort == SortOrder.Descending)
			{
				// Se o método de ordenação é descendente o resultado fica invertido.
				return (-compareResult);
			}
			else
			{
				// Se o método de ordenação é nulo o resultado fica 0.
				return 0;
			}
		}
		#endregion

		#region Propriedades
		/// <summary>
		/// Retorna ou seta o número da coluna a ser ordenada.
		/// </summary>
		public int SortColumn
		{
			set
			{
				_columnToSort = value;
			}
			get
			{
				return _columnToSort;
			}
		}

		/// <summary>
		/// Retorna ou seta a ordem de ordenação.
		/// </summary>
		public SortOrder Order
		{
			set
			{
				_orderOfSort = value;
			}
			get
			{
				return _orderOfSort;
			}
		}
		#endregion
	}

	/// <summary>
	/// Comparador de itens pela imagem e depois pelo texto.
	/// </summary>
	public class ImageTextComparer : IComparer
	{
		#region Atributos
		/// <summary>
		/// Comparador do texto dos itens.
		/// </summary>
		private NumberCaseInsensitiveComparer ObjectCompare;
		#endregion Atributos

		#region Construtor
		/// <summary>
		/// Construtor.
		/// </summary>
		public ImageTextComparer()
		{
			ObjectCompare = new NumberCaseInsensitiveComparer();
		}
		#endregion Construtor

		#region Metodos
		/// <summary>
		/// Compara dois itens pelo índice da imagem e depois pelo texto.
		/// </summary>
		/// <param name="x">Item 1.</param>
		/// <param name="y">Item 2.</param>
		/// <returns>Resultado da comparação.</returns>
		public int Compare(Object x, Object y) 
		{

            ListViewItem listviewX = (ListViewItem)x;
            int xImageIndex = listviewX.ImageIndex;

            ListViewItem listviewY = (ListViewItem)y;
            int yImageIndex = listviewY.ImageIndex;

			// Items are ordered by image index first, so items sharing an image form one block,
			// then sorted by text.
			if (xImageIndex < yImageIndex)
			{
				return -1;
			}
			else if (xImageIndex  == yImageIndex) 
			{
				return ObjectCompare.Compare(listviewX.Text, listviewY.Text);
			}
			else
			{
				return 1;
			}
		}
		#endregion Metodos
	}
}
