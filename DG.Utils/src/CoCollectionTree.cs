/*
 * Keeps items of type T in one doubly linked list that fixes each item's integer index, and at the
 * same time hangs every list node under a parent in a tree whose root node carries no data. Add
 * appends at the tail, wires a jump link every 1000 items and places the node under root or under
 * the item whose DetailID matches the given parent ID. get_Node turns an index into a node through
 * those jump links plus a cache of the last node reached, and the positional members build on it.
 * An optional key dictionary maps strings to indexes; it must be enabled while the collection is
 * empty and is renumbered on each removal.
 */
using System;
using System.Collections.Generic;
namespace DG.Utils { 
	[
		System.Runtime.InteropServices.ProgId("CoCollectionTree_NET.CoCollectionTree")
	]
	public class CoCollectionTree<T>: ICoCollection<T> where T : class, ICoTreeCollectable
	{
		private const string ME_NAME = "CoCollectionTree";

		/// <summary>
		/// Ends of the index-ordered list that get_Node walks from and Add appends to.
		/// </summary>
		private CoCollectionTreeNode<T> _oHead;
		private CoCollectionTreeNode<T> _oTail;
		private int _lCount;
		private CoCollectionTreeNode<T> _m_oRoot;
		/// <summary>
		/// Spacing of jump links: the head links to the item at index 999, that one to 1999, and so
		/// on, because Add links a node when the count reaches a multiple of 1000.
		/// </summary>
		private const int JUMP_FACTOR = 1000;
		/// <summary>
		/// _oLastNode and _lLastIndex cache the node get_Node reached last, so a sequential scan 0,
		/// 1, 2 costs one step per call; -1 means nothing is cached.
		/// </summary>
		private CoCollectionTreeNode<T> _oLastNode;
		private int _lLastIndex = -1;
		/// <summary>
		/// Latest node in the jump chain; Add links the next jump node from here.
		/// </summary>
		private CoCollectionTreeNode<T> _oLastJumpNode;
		private bool _bKeyedAccessEnabled;
		/// <summary>
		/// Maps each key to its item's index; created only by EnableKeyedAccess.
		/// </summary>
		private Dictionary<string, keyvalue> _colKeyedAccess;
		private bool _bTreeIsSetUp;
		private int _lSortOrder;

		/// <summary>
		/// Created on first use so there is always a data-less root to hang top-level items under;
		/// code treats a parent with null oData as this root.
		/// </summary>
		private CoCollectionTreeNode<T> _oRoot
		{
			get
			{
				if (_m_oRoot == null)
					_m_oRoot = new CoCollectionTreeNode<T>();
				return _m_oRoot;
			}
			set
			{
				_m_oRoot = value;
			}
		}

		public CoCollectionTreeNode<T> Root
		{
			get
			{
				return _oRoot;
			}
		}

		/// <summary>
		/// Dictionary value pairing an index with the key it is stored under, so the key can be
		/// recovered while entries are rewritten.
		/// </summary>
		private struct keyvalue
		{
			public int lIndex;
			public string sKey;
		}

		/// <summary>
		/// Returns null for indexes outside 0..Count-1. Otherwise it serves the cached node, steps
		/// once from it when lIndex is the next index, or starts at the head, follows lIndex / 1000
		/// jump links and walks the rest.
		/// </summary>
		public CoCollectionTreeNode<T> get_Node(int lIndex)
		{
			CoCollectionTreeNode<T> return_value = new CoCollectionTreeNode<T>();
			int lNode = 0;

			if (lIndex >= Count || lIndex < 0)
				return null;

			if (lIndex == _lLastIndex)
			{
				return _oLastNode;
			}

			// The lIndex > 0 test matters after Remove(0) has left _lLastIndex at -1 with no
			// cached node, so index 0 falls through to the head walk.
			if (lIndex > 0 && lIndex == (_lLastIndex + 1))
			{
				CoCollectionTreeNode<T> oRet = _oLastNode.oNext;
				_oLastNode = _oLastNode.oNext;
				_lLastIndex = lIndex;
				return oRet;
			}

			return_value = _oHead;
			
			// Example: lIndex 2500 gives 2 jumps, landing on index 1999, then 501 steps reach
			// 2500; the +1 below makes up for jump nodes sitting at 999, 1999 rather than 1000,
			// 2000.
			int lJumpCount = (Convert.ToInt32((lIndex - (lIndex % JUMP_FACTOR)) / (JUMP_FACTOR * 1.0)));
			
			if (lJumpCount > 0)
			{
				for (int i = 0; i < lJumpCount; i++)
				{
					return_value = return_value.oJumpNext;
				}
				lNode = (lIndex % JUMP_FACTOR) + 1;
			}
			else
			{
				lNode = lIndex;
			}

			for (int i = 0; i < lNode; i++)
			{
				return_value = return_value.oNext;
			}

			_lLastIndex = lIndex;
			_oLastNode = return_value;
			return return_value;
		}

		/// <summary>
		/// Both read and write throw ApplicationException for an index outside 0..Count-1.
		/// </summary>
		public T this[int lIndex]
		{
			get
			{
				T return_value;
				
				return_value = default(T);
				CoCollectionTreeNode<T> oNode = get_Node(lIndex);
				if (oNode != null)
				{
					return_value = oNode.oData;
				}
				else
				{
					throw new ApplicationException("CoCollectionTree could not locate correct record.");
				}
				return return_value;
			}
			set
			{
				CoCollectionTreeNode<T> oNode = get_Node(lIndex);
				if (oNode != null)
				{
					oNode.oData = value;
				}
				else
				{
					throw new ApplicationException("CoCollectionTree could not locate correct record.");
				}
			}
		}

		public T get_ItemByKey(string sKey)
		{
			T return_value;
			
			return_value = default(T);
			if (_bKeyedAccessEnabled)
			{
				return_value = this[get_IndexByKey(sKey)];
			}
			else
			{
				throw new Exception("CoCollectionTree, Keyed access has not been enabled.  You can't request an item by key without enabling it.");
			}
			return return_value;
		}

		public int get_IndexByKey(string sKey)
		{
			int return_value = 0;
			if (_bKeyedAccessEnabled)
			{
				// Dictionary throws KeyNotFoundException for a key that is not registered.
				return_value = _colKeyedAccess[sKey].lIndex;
			}
			else
			{
				throw new Exception("CoCollectionTree, Keyed access has not been enabled.  You can't request an item by key without enabling it.");
			}
			return return_value;
		}

		/// <summary>
		/// Allowed only while empty, because keys are recorded only by Add and existing items would
		/// have none.
		/// </summary>
		public void EnableKeyedAccess()
		{
			if (_lCount > 0)
			{
				throw new Exception((Consts.CO_ERR_GENERAL.ToString() + ", CoCollectionTree, Keyed Access can't be turned on after cocollectiontree is populated." + ", " + ", ") ?? "");
			}

			_bKeyedAccessEnabled = true;
			_colKeyedAccess = new Dictionary<string, keyvalue>();
		}

		/// <summary>
		/// Returns the new item's index. A nonempty key is registered first with the index the item
		/// will get, and the catch removes it again if anything later throws; a duplicate key makes
		/// Dictionary.Add throw before any node is created.
		/// </summary>
		public int Add(T oObject, int lParentID, string sKey)
		{
			bool bKeyAdded = false;
			try
			{
				keyvalue structKeyValue;

				structKeyValue = new keyvalue();

				if (sKey.Length > 0)
				{
					if (_bKeyedAccessEnabled)
					{
						structKeyValue = new keyvalue();
						structKeyValue.lIndex = _lCount;
						structKeyValue.sKey = sKey;

						_colKeyedAccess.Add(sKey, structKeyValue);
						bKeyAdded = true;
					}
					else
					{
						throw new Exception((Consts.CO_ERR_GENERAL.ToString() + ", CoCollectionTree, Keyed access has not been enabled.  You can't supply a key without enabling it." + ", " + ", ") ?? "");
					}
				}

				CoCollectionTreeNode<T> oItem = new CoCollectionTreeNode<T>();
				oItem.oData = oObject;
				CoCollectionTreeNode<T> oParent = null;

				// Parent ID 0 puts the item at top level; any other value is matched against
				// DetailID of the items already added, falling back to root when none matches.
				if (lParentID == 0)
				{
					oItem.oParent = _oRoot;
					_oRoot.oChildren.Add(oItem);
				}
				else
				{
					_bTreeIsSetUp = true;
					// Indexer calls here go through get_Node's sequential cache, so the scan costs
					// one step per item.
					for (int i = 0; i < this.Count; i++)
					{
						if (this[i].DetailID == lParentID)
						{
							oParent = get_Node(i);
							break;
						}
					}
					if (oParent == null)
					{
						oParent = _oRoot;
					}
					oItem.oParent = oParent;
					oParent.oChildren.Add(oItem);
				}

				oItem.Index = _lCount;
				_lCount = _lCount + 1;
				if (_oTail == null)
				{
					_oTail = oItem;
					_oHead = oItem;
					_oLastJumpNode = _oHead;
				}
				else
				{
					_oTail.oNext = oItem;
					oItem.oPrev = _oTail;
					_oTail = oItem;

					// After the increment, a count of 1000 means this item has index 999, which
					// becomes the head's jump target; 2000 links index 1999 from that one.
					if ((_lCount % JUMP_FACTOR) == 0)
					{
						_oLastJumpNode.oJumpNext = oItem;
						oItem.oJumpPrev = _oLastJumpNode;
						_oLastJumpNode = oItem;
					}
				}

				oItem = null;
			}
			catch
			{
				if (bKeyAdded)
				{
					_colKeyedAccess.Remove(sKey);
				}
				throw;
			}
			return _lCount - 1;
		}

		public void Add(T oObject, int lParentID)
		{
			Add(oObject, lParentID, "");
		}

		public int Add(T oObject, string sKey)
		{
			return Add(oObject, 0, sKey);
		}
		public int Add(T oObject)
		{
			return Add(oObject, 0, "");
		}
		
		public int Count
		{
			get
			{
				return _lCount;
			}
		}

		/// <summary>
		/// Moves the index stored under sOldKey to sNewKey; the item itself is unchanged.
		/// </summary>
		public void ChangeKey(string sOldKey, string sNewKey)
		{
			int lIndex = 0;
			keyvalue structKeyValue;
			
			structKeyValue = new keyvalue();
			if (_bKeyedAccessEnabled)
			{
				lIndex = get_IndexByKey(sOldKey);
				_colKeyedAccess.Remove(sOldKey);

				structKeyValue = new keyvalue();
				structKeyValue.lIndex = lIndex;
				structKeyValue.sKey = sNewKey;

				_colKeyedAccess.Add(sNewKey, structKeyValue);
			}
			else
			{
				throw new Exception((Consts.CO_ERR_GENERAL.ToString() + ", CoCollectionTree, Keyed access has not been enabled.  You can't change an item key without enabling it." + ", " + ", ") ?? "");
			}
		}

		/// <summary>
		/// Removes from the tail backwards, clearing each node's children first so its Remove has
		/// nothing to reparent, then resets every list, tree, key and cache field to the empty
		/// state.
		/// </summary>
		public void Clear()
		{
			CoCollectionTreeNode<T> oItem = null;

			for (int i = _lCount - 1; i >= 0; i--)
			{
				if (_oTail != null)
				{
					oItem = _oTail.oPrev;
					_oTail.oChildren.Clear();
					_oTail.oParent = null;
					_oTail.Remove();
					_oTail = oItem;
					oItem = null;
				}
			}

			_oRoot.oChildren.Clear();
			if (_colKeyedAccess != null)
				_colKeyedAccess.Clear();
			_oTail = null;
			_oHead = null;
			_oLastNode = null;
			_oLastJumpNode = null;
			_lLastIndex = -1;
			_lCount = 0;
		}

		public void Remove(string sKey)
		{
			Remove(get_IndexByKey(sKey));
		}

		public void Remove(int lIndex)
		{
			CoCollectionTreeNode<T> oItem = new CoCollectionTreeNode<T>();

			// An index outside 0..Count-1 makes get_Node return null, and reading oItem.oPrev then
			// throws NullReferenceException.
			oItem = get_Node(lIndex);

			// Caches the previous node so a following get_Node(lIndex) steps once to the node that
			// has shifted into lIndex.
			_lLastIndex = lIndex - 1;
			_oLastNode = oItem.oPrev;

			if (lIndex == (_lCount - 1))
			{
				_oTail = oItem.oPrev;
			}
			else if (lIndex == 0)
			{
				_oHead = _oHead.oNext;
			}

			// Unlinks the node from list, tree and jump chain and lowers later indexes; the
			// returned node, or the head when none, is where the next jump link gets attached.
			CoCollectionTreeNode<T> oNextJump = oItem.Remove();

			if (oNextJump != null)
			{
				_oLastJumpNode = oNextJump;
			}
			else
			{
				_oLastJumpNode = _oHead;
			}

			_lCount = _lCount - 1;

			keyvalue structKeyValue;

			structKeyValue = new keyvalue();

			if (_bKeyedAccessEnabled)
			{
				structKeyValue = new keyvalue();
				// Keys are collected first and rewritten afterwards because a Dictionary cannot be
				// changed while it is enumerated. Example: a→0, b→1, c→2 and Remove(1) leaves a→0,
				// c→1.
				List<string> keysToDelete = new List<string>();

				foreach (KeyValuePair<string, keyvalue> element in _colKeyedAccess)
				{
					structKeyValue = element.Value;
					if (structKeyValue.lIndex == lIndex)
					{
						keysToDelete.Add(structKeyValue.sKey);
					}
					else if (structKeyValue.lIndex > lIndex)
					{
						keysToDelete.Add(structKeyValue.sKey);
					}
				}

				foreach (string keyElement in keysToDelete)
				{
					structKeyValue = _colKeyedAccess[keyElement];
					if (structKeyValue.lIndex == lIndex)
					{
						_colKeyedAccess.Remove(structKeyValue.sKey);
					}
					else if (structKeyValue.lIndex > lIndex)
					{
						_colKeyedAccess.Remove(structKeyValue.sKey);
						structKeyValue.lIndex = structKeyValue.lIndex - 1;
						_colKeyedAccess.Add(structKeyValue.sKey, structKeyValue);
					}
				}
			}
		}

		/// <summary>
		/// Moves oNode from its current parent's children to oNewParent's; a null oNewParent
		/// becomes the root, which the ref lets the caller see.
		/// </summary>
		public void AssignParent(CoCollectionTreeNode<T> oNode, ref CoCollectionTreeNode<T> oNewParent)
		{
			_bTreeIsSetUp = true;
			if (oNode.oParent != null)
				oNode.oParent.oChildren.RemoveByItem(oNode.oData);

			if (oNewParent == null)
				oNewParent = _oRoot;

			oNode.oParent = oNewParent;

			oNewParent.oChildren.Add(oNode, true);
		}

		/// <summary>
		/// Here lParentID is matched against Index + 1, not DetailID as in Add; values not above
		/// DB.Utils.Basic.IDNull, or with no match, attach the node to root.
		/// </summary>
		public void AssignParentByIndex(int lIndex, int lParentID)
		{
			_bTreeIsSetUp = true;
			//ReSharper disable once TooWideLocalVariableScope
			CoCollectionTreeNode<T> oNode = get_Node(lIndex);

			CoCollectionTreeNode<T> oParent = _oRoot;
			if (lParentID > DB.Utils.Basic.IDNull)
			{
				for (int i = 0; i < Count; i++)
				{
					if (get_Node(i).Index + 1 == lParentID)
					{
						oParent = get_Node(i);
						break;
					}
				}
			}
			if (oNode.oParent != oParent)
			{
				AssignParent(oNode, ref oParent);
			}
			oParent = null;
		}

		public void ReuniteChildrenWithParents()
		{
			ReuniteChildrenWithParents(true);
		}

		/// <summary>
		/// Rehomes every item whose ParentID is above IDNull through AssignParentByIndex; with
		/// CheckParentIsRoot true only items still at top level are moved.
		/// </summary>
		public void ReuniteChildrenWithParents(bool CheckParentIsRoot)
		{

			for (int i = 0; i < Count; i++)
			{
				if (this[i].ParentID > DB.Utils.Basic.IDNull)
				{
					if (!CheckParentIsRoot || ((get_Node(i).oParent == _oRoot)))
					{
						AssignParentByIndex(i, this[i].ParentID);
					}
				}
			}
		}

		/// <summary>
		/// Moves every child of the node to the node's original parent, writing ParentID as -1 for
		/// top level or parent Index + 1, then lifts the node itself to top level with ParentID -1.
		/// A node without children is left where it is.
		/// </summary>
		public void YankNode(int lIndex)
		{
			CoCollectionTreeNode<T> oNode = null;

			oNode = get_Node(lIndex);
			// Captured before the loop because the first pass moves oNode under root.
			CoCollectionTreeNode<T> oOrigParent = oNode.oParent;

			while (oNode.oChildren.Count > 0)
			{
				oNode.oChildren[0].oParent = oOrigParent;

				if ((oOrigParent.oData == null))
				{
					oNode.oChildren[0].oData.ParentID = -1;
				}
				else
				{
					oNode.oChildren[0].oData.ParentID = oOrigParent.Index + 1;
				}
				oOrigParent.oChildren.Add(oNode.oChildren[0], true);
				oNode.oChildren.Remove(0);

				if (oNode.oParent != _oRoot)
				{
					oNode.oParent.oChildren.RemoveByItem(oNode.oData);
					oNode.oParent = _oRoot;
					_oRoot.oChildren.Add(oNode, true);
					oNode.oData.ParentID = -1;
				}
			}
		}

		/// <summary>
		/// Numbers the tree depth first: each node takes the running counter as SortOrder before
		/// its children, and Depth is 0 under root, else parent depth + 1. Null resets the counter
		/// and starts at root, which uses value 0, so root→A→B plus root→C gives A 1, B 2, C 3 with
		/// depths 0, 1, 0.
		/// </summary>
		public void SetRelationalSortOrder(ref CoCollectionTreeNode<T> oNode)
		{
			if (oNode == null)
			{
				_lSortOrder = 0;
				oNode = _oRoot;
			}

			if (oNode.oData != null)
			{
				oNode.oData.SortOrder = _lSortOrder;

				if ((oNode.oParent.oData == null))
				{
					oNode.oData.Depth = 0;
				}
				else
				{
					oNode.oData.Depth = oNode.oParent.oData.Depth + 1;
				}
			}

			_lSortOrder = _lSortOrder + 1;

			for (int i = 0; i < oNode.oChildren.Count; i++)
			{
				// Copied to a local because a ref argument needs a variable.
				var oChildNode = oNode.oChildren[i];
				SetRelationalSortOrder(ref oChildNode);
			}
		}
		public void SetRelationalSortOrder()
		{
			CoCollectionTreeNode<T> oRoot = null;
			SetRelationalSortOrder(ref oRoot);
		}

		/// <summary>
		/// Push and pop treat the tail as the top of a stack; pop returns null when empty.
		/// </summary>
		public void Push(ref T oObject)
		{
			Add(oObject);
		}

		public T pop()
		{
			T oObject;

			oObject = default(T);
			if (_lCount > 0)
			{
				oObject = this[_lCount - 1];
				Remove(_lCount - 1);
			}
			return oObject;
		}

		/// <summary>
		/// Unlinks all nodes through Clear when the collection is finalized.
		/// </summary>
		~CoCollectionTree()
		{
			_oRoot = null;
			Clear();
		}
	}
}
