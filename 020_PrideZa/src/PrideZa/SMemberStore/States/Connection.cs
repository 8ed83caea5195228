using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// To store states of Connections
	/// </summary>
	public class Connection 
	{
		public Connection():
			base()
		{
			ConectionsStates = new Dictionary<int, ConnectionState>();
		}

		/// <summary>
		/// Con id, Connection state
		/// </summary>
		public Dictionary<int, ConnectionState> ConectionsStates
		{
			get;
			set;
		}

		/// <summary>The connections' states, under the name 051's ProjectService reads them by.</summary>
		public Dictionary<int, ConnectionState> Items => ConectionsStates;

		/// <summary>
		/// Shallow copy of States
		/// </summary>
		/// <returns>A clone if any connection state is edited and calculated; otherwise the same object.</returns>
		public Connection ShallowCopy()
		{
			var coPSs = ConectionsStates.Values;

            // When no state is both edited and calculated, the same instance comes back, so the
            // caller shares its dictionary with this object.
            if (coPSs.Any(c => c.IsEdited && c.IsCalculated))
			{
				return Clone();
			}
			return this;
		}


		public Connection Clone()
		{
			var conn = new Connection();
			if (ConectionsStates != null)
			{
				// The new dictionary always gets every key, whether the state is copied or shared.
				foreach (var con in ConectionsStates)
				{
					if (con.Value.IsEdited && con.Value.IsCalculated)
					{
						ConnectionState cs = new ConnectionState(con.Value);
						conn.ConectionsStates[con.Key] = cs;
					}
					else
					{
						// States that are not both edited and calculated are shared by reference,
						// so changing one affects both connections.
						conn.ConectionsStates[con.Key] = con.Value;
					}
				}
			}

			return conn;
		}

		public Connection GetNotDirtyState()
		{
			var conn = new Connection();

			// ConectionsStates must not be null here, unlike in Clone.
			foreach (var con in ConectionsStates)
			{
				conn.ConectionsStates[con.Key] = con.Value.GetNotDirtyState();
			}

			return conn;

		}
	}
}
