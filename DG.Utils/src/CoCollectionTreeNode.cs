/*
 * Holds one item in three structures at once: the collection's index-ordered doubly linked list, a
 * sparse chain of jump links between every 1000th list node, and a parent/children tree. Remove
 * takes a node out of all three: it hands its children to its own parent, splices the list, lowers
 * the Index of every later node and repairs the jump chain through FixShortJumps, returning the
 * last jump node for the collection to extend.
 */
using System;
namespace DG.Utils
{
	[
		System.Runtime.InteropServices.ProgId("CoCollectionTreeNode_NET.CoCollectionTreeNode")
	]
	public class CoCollectionTreeNode<T> : ICoCollectable where T : class
	{
		private const string ME_NAME = "CoCollectionTreeNode";
		/// <summary>
		/// Position in the list, kept in step by Remove; children's ParentID is written as this
		/// plus one.
		/// </summary>
		public int Index = -1;
		public CoCollectionTreeNode<T> oNext;
		public CoCollectionTreeNode<T> oPrev;
		public CoCollectionTreeNode<T> oJumpNext;
		public CoCollectionTreeNode<T> oJumpPrev;
		public CoCollectionTreeNode<T> oParent;
		private CoCollectionTreeNodes<T> _oChildren;

		public CoCollectionTreeNodes<T> oChildren
		{
			get
			{
				if (_oChildren == null)
					_oChildren = new CoCollectionTreeNodes<T>();
				return _oChildren;
			}
			set
			{
				_oChildren = value;
			}
		}

		public T oData;

		/// <summary>
		/// True for a node on either end of a jump link; the head counts only once a jump link
		/// leaves it.
		/// </summary>
		public bool IsJumpNode
		{
			get
			{
				bool return_value;
				
				return_value = false;
				if (oJumpNext != null || oJumpPrev != null)
				{
					return_value = true;
				}
				return return_value;
			}
		}

		/// <summary>
		/// For a jump node this returns its successor; otherwise it walks back through oPrev to the
		/// nearest jump node, or null when there is none.
		/// </summary>
		public CoCollectionTreeNode<T> GetPreviousJumpNode()
		{
			CoCollectionTreeNode<T> oReturn;
			
			oReturn = null;
			if (IsJumpNode)
			{
				oReturn = oNext;
			}
			else
			{
				CoCollectionTreeNode<T> oNode = oPrev;
				while (oNode != null)
				{
					if (oNode.IsJumpNode)
					{
						oReturn = oNode;
						break;
					}

					oNode = oNode.oPrev;
				}
			}
			return oReturn;
		}

		public CoCollectionTreeNode<T> Remove()
		{
			for (int i = 0; i < this.oChildren.Count; i++)
			{
				oChildren[i].oParent = oParent;
				
				if (oParent != null)
				{
					// A data-less parent is the root, written as ParentID 0.
					if ((oParent.oData == null))
					{
						((ICoTreeCollectable)oChildren[i].oData).ParentID = 0;
					}
					else
					{
						((ICoTreeCollectable)oChildren[i].oData).ParentID = oParent.Index + 1;

					}
					oParent.oChildren.Add(oChildren[i], true);
				}
			}

			if (oParent != null)
				oParent.oChildren.RemoveByItem(oData);

			CoCollectionTreeNode<T> oNext_Jump_Replacement;
			bool bWasJumpNode;

			oNext_Jump_Replacement = null;
			bWasJumpNode = this.IsJumpNode;

			if (oNext != null)
			{
				oNext.oPrev = oPrev;
			}

			if (oPrev != null)
			{
				oPrev.oNext = oNext;
			}

			CoCollectionTreeNode<T> oDecrementIndex = this;

			// Every node after this one moves down one index and its children's ParentID is
			// rewritten to match, e.g. a node going from index 7 to 6 gives its children ParentID
			// 7.
			while (oDecrementIndex.oNext != null)
			{
				oDecrementIndex = oDecrementIndex.oNext;
				oDecrementIndex.Index--;
				for (int i = 0; i < oDecrementIndex.oChildren.Count; i++)
				{
					// Yes it appears that there is no type constraint, so we cannot assert an in interface inheritance.
					((ICoTreeCollectable)oDecrementIndex.oChildren[i].oData).ParentID = oDecrementIndex.Index + 1;
				}
			}

			// A removed jump node hands its jump links to its successor; otherwise repairs start
			// at the nearest earlier jump node.
			if (bWasJumpNode)
			{
				if (oJumpPrev != null)
				{
					oJumpPrev.oJumpNext = oNext;
				}

				if (oNext != null)
				{
					oNext.oJumpPrev = oJumpPrev;
					oNext.oJumpNext = oJumpNext;
					if (oJumpNext != null)
					{
						oJumpNext.oJumpPrev = oNext;
					}
				}

				oNext_Jump_Replacement = oNext;
			}
			else
			{
				oNext_Jump_Replacement = GetPreviousJumpNode();
			}

			CoCollectionTreeNode<T> pFixShortJumps = FixShortJumps(ref oNext_Jump_Replacement);
			oPrev = null;
			oNext = null;
			this.oData = default(T);

			oJumpNext = null;
			oJumpPrev = null;

			return pFixShortJumps;
		}

		/// <summary>
		/// Walks the jump chain from oShortJumpNode and moves each jump target one node forward,
		/// carrying its onward links over and clearing them on the old target. Since Remove lowered
		/// every later Index by one, this puts targets back on indexes 999, 1999 and so on; a
		/// target with no successor drops out. Returns the last jump node visited.
		/// </summary>
		private CoCollectionTreeNode<T> FixShortJumps(ref CoCollectionTreeNode<T> oShortJumpNode)
		{
			CoCollectionTreeNode<T> oReturnNextJump = null;

			while (oShortJumpNode != null)
			{
				oReturnNextJump = oShortJumpNode;
				if (oShortJumpNode.oJumpNext != null)
				{
					if (oShortJumpNode.oJumpNext.oNext == null)
					{
						oShortJumpNode.oJumpNext.oJumpPrev = null;
					}
					oShortJumpNode.oJumpNext = oShortJumpNode.oJumpNext.oNext;
					if (oShortJumpNode.oJumpNext != null)
					{
						oShortJumpNode.oJumpNext.oJumpPrev = oShortJumpNode;
						oShortJumpNode.oJumpNext.oJumpNext = oShortJumpNode.oJumpNext.oPrev.oJumpNext;
						if (oShortJumpNode.oJumpNext.oJumpNext != null)
						{
							oShortJumpNode.oJumpNext.oJumpNext.oJumpPrev = oShortJumpNode.oJumpNext;
						}
						oShortJumpNode.oJumpNext.oPrev.oJumpNext = null;
						oShortJumpNode.oJumpNext.oPrev.oJumpPrev = null;
					}
				}
				oShortJumpNode = oShortJumpNode.oJumpNext;
			}

			return oReturnNextJump;
		}
	}
}
