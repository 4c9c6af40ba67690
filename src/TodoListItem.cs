using System.Windows.Forms;
using System.Data.SQLite;

namespace Tellenia.DeskList
{
	internal class TodoListItem
	{
		public TodoList Tag;
		public string Text;
		
		/// <summary>
		/// List controls display Text, and Tag carries the list itself.
		/// </summary>
		public override string ToString(){
			return Text;
		}
	}
}
