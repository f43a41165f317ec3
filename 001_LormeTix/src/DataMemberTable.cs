/*
 * Holds a static DataTable and a static ArrayList that any code in the program can reach directly.
 */
using System.Data;

namespace LormeTix
{
	class DataMemberTable
	{
		public DataMemberTable()
		{ 
		}
		public static DataTable mdtMember = new DataTable();
		public static System.Collections.ArrayList marySendMailList = new System.Collections.ArrayList();
	}
}
