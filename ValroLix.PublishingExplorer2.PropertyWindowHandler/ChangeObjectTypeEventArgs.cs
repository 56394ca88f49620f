/*
 * Event data holding an object id and its object type id, both set once by the constructor and
 * exposed read-only.
 */
using System;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler
{
	public class ChangeObjectTypeEventArgs : EventArgs { 
		private decimal objectTypeId;
		private decimal objectId;

		public decimal ObjectTypeId {
			get { return objectTypeId; }
		}

		public decimal ObjectId {
			get { return objectId; }
		}

		/// <summary>
		/// The object id comes first and the type id second, so callers must not swap the two
		/// decimals.
		/// </summary>
		public ChangeObjectTypeEventArgs(decimal objectId, decimal objectTypeId)
		{
			this.objectId = objectId;
			this.objectTypeId = objectTypeId;
		}
	}
}
