/*
 * Keeps an ordered list of tree nodes, such as the child lists the tree moves nodes between. The
 * backing collection is created on first use. Add can keep siblings sorted by their list position,
 * and RemoveByItem finds a child by its data.
 */
using System;
namespace DG.Utils
{
	[
		System.Runtime.InteropServices.ProgId("CoCollectionTreeNodes_NET.CoCollectionTreeNodes")
	]
	public class CoCollectionTreeNodes<T> where T : class
	{
		private const string ME_NAME = "CoCollectionTreeNodes";
		private CoCollection<CoCollectionTreeNode<T>> _m_col;

		private CoCollection<CoCollectionTreeNode<T>> _col
		{
			get
			{
				// Created lazily, so Count and Clear work before anything is added.
				if (_m_col == null)
					_m_col = new CoCollection<CoCollectionTreeNode<T>>();
				return _m_col;
			}
			set
			{
				_m_col = value;
			}
		}

		public int Count
		{
			get
			{
				return _col.Count;
			}
		}
		
		public CoCollectionTreeNode<T> this[int i]
		{
			get
			{
				return _col[i];
			}
		}

		/// <summary>
		/// Returns the new child count.
		/// </summary>
		public int Add(CoCollectionTreeNode<T> Detail, bool bInDetailIDOrder)
		{

			bool blnAdded;

			blnAdded = false;
			if (bInDetailIDOrder)
			{
				// Inserts before the first sibling with a larger Index. For example, with siblings
				// at 2, 5 and 9, a node with Index 6 goes in at position 2. If no sibling is
				// larger, the node is appended.
				for (int i = 0; i < _col.Count; i++)
				{
					if (Detail.Index < _col[i].Index)
					{
						_col.Insert(Detail, i);
						blnAdded = true;
						break;
					}
				}

				if (!blnAdded)
				{
					_col.Add(Detail);
				}
			}
			else
			{
				_col.Add(Detail);
			}
			return _col.Count;
		}

		public int Add(CoCollectionTreeNode<T> Detail)
		{
			return Add(Detail, false);
		}

		public int Insert(CoCollectionTreeNode<T> Detail, int Location)
		{
			this._col.Insert(Detail, Location);
			return _col.Count;
		}

		public void Remove(int vIndex)
		{
			_col.Remove(vIndex);
		}

		/// <summary>
		/// Matches by reference on the data and removes only the first match.
		/// </summary>
		public void RemoveByItem(object oData)
		{
			for (int i = 0; i < _col.Count; i++)
			{
				if (_col[i].oData == oData)
				{
					_col.Remove(i);
					break;
				}
			}
		}

		public void Clear()
		{
			_col.Clear();
		}
	}
}
