/*
 * Keeps an ordered list of items as a doubly linked chain of CoCollectionNode objects, with an
 * optional key-to-index dictionary and snapshot stacks for undoing changes. Positional lookups go
 * through get_Node, which skips ahead along a second chain of jump links placed every JUMP_FACTOR
 * nodes, and which reuses the last node it returned for repeated or sequential reads. Add, Insert,
 * Remove and Clear have to keep three things in step: the node links, the jump chain and the
 * stored index of every key. Keyed access must be switched on while the collection is empty, and
 * the BeginState, Commit and Rollback calls work as nested pairs on stacks.
 */
namespace DG.Utils
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// Template based dll that implements a collection.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("CoCollection_NET.CoCollection")]
    public class CoCollection<T> : ICoCollection<T>, ICoCollectable where T : class,ICoCollectable
    {
        #region Ordinary Data Descriptors

        /// <summary>
        /// First node, at index 0, and the start of every jump walk in get_Node, even when it has
        /// no jump links of its own (fewer than JUMP_FACTOR items).
        /// </summary>
        private CoCollectionNode<T> _oHead;

        /// <summary>
        /// Last node; Add appends after it, and Add and Insert treat a null tail as an empty
        /// collection.
        /// </summary>
        private CoCollectionNode<T> _oTail;

        /// <summary>
        /// Number of items, which is also the index the next Add will give its item.
        /// </summary>
        private int _lCount;
        /// <summary>
        /// Spacing of the jump chain. Besides the head, the nodes at indexes 999, 1999, 2999 and so
        /// on carry oJumpNext/oJumpPrev links, because Add marks a node whenever the new count is a
        /// multiple of 1000.
        /// </summary>
        private const int JUMP_FACTOR = 1000;

        /// <summary>
        /// Index and node of the last get_Node result, with -1 meaning none. A repeated index or
        /// the next one up then costs at most one step instead of a walk from the head.
        /// </summary>
        private int _lLastIndex = -1;
        private CoCollectionNode<T> _oLastNode;
        /// <summary>
        /// Last node in the jump chain. Add links the next jump node after it, so it has to be
        /// updated whenever the chain changes.
        /// </summary>
        private CoCollectionNode<T> _oLastJumpNode;

        /// <summary>
        /// Snapshot stacks for BeginState/BeginStateRef (items and copied key maps) and for
        /// BeginState_ByIndexes (tracked indexes and the item count at the start). Their entries
        /// are pushed and popped together, one level per Begin call.
        /// </summary>
        private System.Collections.Generic.Stack<CoCollection<T>> _colCopyStack;
        private System.Collections.Generic.Stack<System.Collections.Generic.Dictionary<string, keyvalue>> _colKeyCopyStack;
        private Stack<List<int>> _colCopyInTransactionIndexesStack;
        private Stack<int> _colCopyInTransactionCountStack;

        private bool _bKeyedAccessEnabled;

        /// <summary>
        /// Maps each key to a keyvalue whose lIndex is the item's current position. Nodes don't
        /// store their own index, so Insert and Remove renumber these entries themselves.
        /// </summary>
        private Dictionary<string, keyvalue> _colKeyedAccess;

        /// <summary>
        /// Dictionary entry pairing a key with its item's index; Remove takes it out and re-adds it
        /// when the index shifts.
        /// </summary>
        private class keyvalue
        {
            public int lIndex;
            public string sKey;
        }

        #endregion

        /// <summary>
        /// Has to be called while the collection is empty. Nothing in the class switches keyed
        /// access back off.
        /// </summary>
        public void EnableKeyedAccess()
        {
            if (_lCount > 0)
            {
                throw new Exception("CoCollection, Keyed Access can't be turned on after cocollection is populated.");
            }
            _bKeyedAccessEnabled = true;
            _colKeyedAccess = new Dictionary<string, keyvalue>();
        }


        /// <summary>
        /// Appends an item and returns its index, which is the count before the call. An empty key
        /// stores the item unkeyed, and a non-empty key is rejected unless keyed access is on. A
        /// null key throws on sKey.Length before anything changes.
        /// </summary>
        public int Add(T oObject, string sKey)
        {
            bool bKeyAdded = false;
            try
            {
                CoCollection<T>.keyvalue oKeyValue = new keyvalue();
                if (sKey.Length > 0)
                {
                    if (_bKeyedAccessEnabled)
                    {
                        oKeyValue = new keyvalue();
                        // The new item will sit at the current count, e.g. index 5 when 5 items
                        // exist.
                        oKeyValue.lIndex = _lCount;
                        oKeyValue.sKey = sKey;
                        // The key is registered before the node is linked, so a duplicate key
                        // throws without changing the list; the catch below removes the key only
                        // when this call added it.
                        _colKeyedAccess.Add(sKey, oKeyValue);
                        bKeyAdded = true;
                    }
                    else
                    {
                        throw new Exception("CoCollection, Keyed access has not been enabled.  You can't supply a key without enabling it.");
                    }
                }
                CoCollectionNode<T> oNode = new CoCollectionNode<T>();
                oNode.Key = sKey;
                oNode.oData = oObject;
                // The count is raised before the jump check so that the check sees the new count.
                // The 1000th item (index 999) makes the count 1000 and becomes a jump node.
                _lCount++;
                // In an empty list the first node is both ends and the origin of the jump chain.
                if (_oTail == null)
                {
                    _oTail = oNode;
                    _oHead = oNode;
                    _oLastJumpNode = _oHead;
                }
                else
                {
                    _oTail.oNext = oNode;
                    oNode.oPrev = _oTail;
                    _oTail = oNode;
                    if (_lCount % JUMP_FACTOR == 0)
                    {
                        _oLastJumpNode.oJumpNext = oNode;
                        oNode.oJumpPrev = _oLastJumpNode;
                        _oLastJumpNode = oNode;
                    }
                }
                oNode = null;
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

        /// <summary>
        /// Appends without a key, which is allowed whether or not keyed access is on.
        /// </summary>
        public int Add(T oObject)
        {
            return Add(oObject, "");
        }

        /// <summary>
        /// Puts an item at Location and moves the items from Location on up by one index. Any
        /// Location past the last index simply appends through Add.
        /// </summary>
        public void Insert(T oObject, int Location, string sKey)
        {
            if (Location > _lCount - 1)
            {
                Add(oObject, sKey);
                return;
            }
            if (Location == Consts.INDEX_INVALID)
            {
                throw new Exception("Cannot insert into invalid index.");
            }

            CoCollectionNode<T> oNode;
            CoCollection<T>.keyvalue oKeyValue = null;

            if (sKey.Length > 0)
            {
                if (_bKeyedAccessEnabled)
                {
                    oKeyValue = new keyvalue();
                    oKeyValue.lIndex = Location;
                    oKeyValue.sKey = sKey;
                    // The new key is registered first, so a duplicate key throws before any key moves.
                    _colKeyedAccess.Add(sKey, oKeyValue);
                }
                else
                {
                    throw new Exception("CoCollection, Keyed access has not been enabled.  You can't supply a key without enabling it.");
                }
            }
            if (_bKeyedAccessEnabled)
            {
                // Every other key at or after the insertion point moves up one index, whether or not
                // the new item has a key, so that keys keep pointing at the same items.
                foreach (KeyValuePair<string, keyvalue> oChgKeyValPair in _colKeyedAccess)
                {
                    // oKeyValue is the entry just added (or null), so the identity check leaves it
                    // at Location while the other keys at or above it move to Location + 1.
                    if (oChgKeyValPair.Value != oKeyValue && oChgKeyValPair.Value.lIndex >= Location)
                    {
                        oChgKeyValPair.Value.lIndex++;
                    }
                }
            }
            oNode = new CoCollectionNode<T>();
            oNode.Key = sKey;
            oNode.oData = oObject;
            _lCount++;
            if (_oTail == null)
            {
                _oTail = oNode;
                _oHead = oNode;
                _oLastJumpNode = _oHead;
            }
            else
            {
                // The node currently at Location, which the new node is linked in front of. It is
                // fetched before any links change, so the positional walk still sees the old
                // layout.
                CoCollectionNode<T> oCurrNode = get_Node(Location);
                CoCollectionNode<T> oPrevNode = oCurrNode.oPrev;
                // At Location 0 the head moves. oPrevNode is null then, so the next step sets no
                // forward link from a predecessor.
                if (Location == 0)
                {
                    oNode.oNext = _oHead;
                    _oHead.oPrev = oNode;
                    _oHead = oNode;
                }
                if (oPrevNode != null)
                {
                    oPrevNode.oNext = oNode;
                }
                oCurrNode.oPrev = oNode;
                oNode.oPrev = oPrevNode;
                oNode.oNext = oCurrNode;

                // After the insert every jump position sits one node later in the list, so each
                // jump marker has to move back one node. When the new node lands exactly on a jump
                // position (the head, or Location 999, 1999 and so on), it takes over that node's
                // jump links directly. Otherwise the walk starts at the nearest jump node before
                // the insert point.
                CoCollectionNode<T> oRunNode = oNode;
                if (oNode == _oHead || (Location + 1) % JUMP_FACTOR == 0)
                {
                    if (oNode != _oHead)
                    {
                        oCurrNode.oJumpPrev.oJumpNext = oNode;
                    }
                    oNode.oJumpPrev = oCurrNode.oJumpPrev;
                    oNode.oJumpNext = oCurrNode.oJumpNext;
                    oCurrNode.oJumpPrev = null;
                    oCurrNode.oJumpNext = null;
                }
                else
                {
                    CoCollectionNode<T> oStartNode = oNode;
                    // Below index 1000 the nearest earlier jump origin is always the head, so the
                    // backward walk is skipped.
                    if (Location < JUMP_FACTOR)
                    {
                        oStartNode = _oHead;
                    }
                    // Walks back to the closest jump node, or to the head, which counts as an
                    // origin even without links.
                    while (oStartNode.IsJumpNode == false && oStartNode != _oHead)
                    {
                        oStartNode = oStartNode.oPrev;
                    }
                    oRunNode = oStartNode;
                }
                CoCollectionNode<T> oFixLater = null;
                CoCollectionNode<T> oMove = null;
                // Hands each later jump marker to its oPrev node. Example: with 2000 items and an
                // insert at 10, the node that was at 999 is now at 1000, so its predecessor (now
                // at 999) takes the links and the old node loses them; the same then happens for
                // 1999.
                while (oRunNode.oJumpNext != null)
                {
                    oFixLater = oRunNode.oJumpNext;
                    oMove = oFixLater.oPrev;
                    oMove.oJumpPrev = oRunNode;
                    oMove.oJumpNext = oFixLater.oJumpNext;
                    oFixLater.oJumpNext = null;
                    oFixLater.oJumpPrev = null;
                    oRunNode.oJumpNext = oMove;
                    oRunNode = oMove;
                }
                // The last node reached is the end of the jump chain. If the insert made the count
                // a multiple of 1000, the tail becomes a new jump node, the same rule Add applies.
                _oLastJumpNode = oRunNode;
                if (_lCount % JUMP_FACTOR == 0)
                {
                    _oLastJumpNode.oJumpNext = _oTail;
                    _oTail.oJumpPrev = _oLastJumpNode;
                    _oLastJumpNode = _oTail;
                }
            }
            // Caches the new node as the result for Location, which is what get_Node would now
            // return for it.
            _lLastIndex = Location;
            _oLastNode = oNode;
            oNode = null;
        }

        public void Insert(T oObject, int Location)
        {
            Insert(oObject, Location, "");
        }

        public int Count
        {
            get
            {
                return _lCount;
            }
        }

        /// <summary>
        /// Returns the node at lIndex and throws IndexOutOfRangeException outside 0..Count-1. It
        /// checks the cache first, then follows the jump chain lIndex / 1000 times and walks the
        /// rest through oNext.
        /// </summary>
        public CoCollectionNode<T> get_Node(int lIndex)
        {
            CoCollectionNode<T> oNode = new CoCollectionNode<T>();
            int lCount = 0;
            if (lIndex >= Count || lIndex < 0)
            {
                throw new IndexOutOfRangeException("CoCollection was indexed out of bounds: (" + lIndex + " is not between 0 and " + Count + ").");
            }

            if (lIndex == _lLastIndex)
            {
                return _oLastNode;
            }

            // The index right after the cached one is a single step forward. lIndex > 0 keeps an
            // empty cache (-1 and a null node) from matching index 0.
            if (lIndex > 0 && lIndex == _lLastIndex + 1)
            {
                CoCollectionNode<T> oRetVal = _oLastNode.oNext;
                _oLastNode = _oLastNode.oNext;
                _lLastIndex = lIndex;
                return oRetVal;
            }

            oNode = _oHead;
            // lJump is lIndex divided by 1000, rounded down. Example: for 2500, two jumps from the
            // head reach index 1999, and then (2500 % 1000) + 1 = 501 steps reach 2500. With no
            // jumps the walk is simply lIndex steps from the head.
            int lJump = Convert.ToInt32((lIndex - (lIndex % JUMP_FACTOR)) / (JUMP_FACTOR * 1.0));
            if (lJump > 0)
            {
                for (int l = 0; l < lJump; l++)
                {
                    oNode = oNode.oJumpNext;
                }
                lCount = (lIndex % JUMP_FACTOR) + 1;
            }
            else
            {
                lCount = lIndex;
            }
            for (int l = 0; l < lCount; l++)
            {
                oNode = oNode.oNext;
            }

            // Remembers this result for the two shortcuts above.
            _lLastIndex = lIndex;
            _oLastNode = oNode;
            return oNode;
        }

        /// <summary>
        /// Reads or replaces the item at lIndex, and get_Node throws for a bad index. The setter
        /// swaps only the item and leaves the node's key as it is.
        /// </summary>
        public T this[int lIndex]
        {
            get
            {
                T oReturnValue;
                oReturnValue = null;
                CoCollectionNode<T> pNode = get_Node(lIndex);
                if (pNode != null)
                {
                    oReturnValue = pNode.oData;
                }
                else
                {
                    throw new ApplicationException("CoCollection could not locate correct record.");
                }
                return oReturnValue;
            }

            set
            {
                CoCollectionNode<T> pNode = get_Node(lIndex);
                if (pNode != null) 
                {
                    pNode.oData = value;
                }
                else
                {
                    throw new ApplicationException("CoCollection could not locate correct record.");
                }
            }
        }

        /// <summary>
        /// Returns false instead of throwing when keyed access is off, unlike the other key
        /// lookups.
        /// </summary>
        public bool ContainsKey(string sKey)
        {
            bool bReturnValue = false;
            if (_bKeyedAccessEnabled == true)
            {
                bReturnValue = _colKeyedAccess.ContainsKey(sKey);
            }
            return bReturnValue;
        }

        /// <summary>
        /// Gets the key's stored index from the dictionary and then walks to it. An unknown key
        /// throws KeyNotFoundException from the dictionary.
        /// </summary>
        public T get_ItemByKey(string sKey)
        {
            T oReturnValue;
            oReturnValue = null;
            if (_bKeyedAccessEnabled == true)
            {
                oReturnValue = this[get_IndexByKey(sKey)];
            }
            else
            {
                throw new Exception("CoCollection, Keyed access has not been enabled.  You can't request an item by key without enabling it.");
            }
            return oReturnValue;
        }

        public int get_IndexByKey(string sKey)
        {
            int lReturnValue = Consts.INDEX_INVALID;
            if (_bKeyedAccessEnabled == true)
            {
                lReturnValue = _colKeyedAccess[sKey].lIndex;
            }
            else
            {
                throw new Exception("CoCollection, Keyed access has not been enabled.  You can't request an item by key without enabling it.");
            }
            return lReturnValue;
        }

        /// <summary>
        /// The old key's index is read first, so an unknown old key throws before the dictionary
        /// changes.
        /// </summary>
        public void ChangeKey(string sOldKey, string sNewKey)
        {
            int lIndex = 0;
            keyvalue theKV = new keyvalue();
            if (_bKeyedAccessEnabled == true)
            {
                lIndex = get_IndexByKey(sOldKey);
                _colKeyedAccess.Remove(sOldKey);
                theKV = new keyvalue();
                theKV.lIndex = lIndex;
                theKV.sKey = sNewKey;
                _colKeyedAccess.Add(sNewKey, theKV);
                // The node's own Key field is renamed too, because Sort reads keys from the nodes.
                get_Node(lIndex).Key = sNewKey;
            }
            else
            {
                throw new Exception("CoCollection, Keyed access has not been enabled.  You can't change an item key without enabling it.");
            }
        }

        /// <summary>
        /// Unlinks every node from the tail backwards, then resets the key map, both ends, the
        /// caches and the count. The snapshot stacks are left as they are, so a pending
        /// RollbackState can still restore from them.
        /// </summary>
        public void Clear()
        {
            CoCollectionNode<T> oNode = null;
            for (int lIndex = _lCount - 1; lIndex >= 0; lIndex--)
            {
                if (_oTail != null)
                {
                    oNode = _oTail.oPrev;
                    _oTail.Remove();
                    _oTail = oNode;
                    oNode = null;
                }
            }
            if (_colKeyedAccess != null)
            {
                _colKeyedAccess.Clear();
            }
            _oTail = null;
            _oHead = null;
            _oLastNode = null;
            _oLastJumpNode = null;
            _lLastIndex = -1;
            _lCount = 0;
        }

        /// <summary>
        /// An unknown key throws in get_IndexByKey before anything is removed.
        /// </summary>
        public void Remove(string sKey)
        {
            Remove(get_IndexByKey(sKey));
        }

        public void Remove(int lIndex)
        {
            CoCollectionNode<T> oNode = null;
            oNode = get_Node(lIndex);
            // Indexes below lIndex don't move, so the previous node is still a valid cache entry.
            // Removing index 0 leaves -1 and a null node, which the cache checks never match.
            _lLastIndex = lIndex - 1;
            _oLastNode = oNode.oPrev;
            // When the last remaining item goes, only _oTail is cleared; Add and Insert see the
            // null tail as empty and set _oHead themselves.
            if (lIndex == _lCount - 1)
            {
                _oTail = oNode.oPrev;
            }
            else if (lIndex == 0)
            {
                _oHead = _oHead.oNext;
            }
            // Node.Remove unlinks the node, moves the later jump markers and returns the new last
            // jump node. Null means no jump node remains, so the head becomes the chain's origin
            // again.
            CoCollectionNode<T> pLastJump = oNode.Remove();
            if (pLastJump != null)
            {
                _oLastJumpNode = pLastJump;
            }
            else
            {
                _oLastJumpNode = _oHead;
            }
            _lCount--;

            CoCollection<T>.keyvalue oKeyValue = new keyvalue();
            if (_bKeyedAccessEnabled == true)
            {
                oKeyValue = new keyvalue();
                int lColCount = _colKeyedAccess.Count;
                // Keys are collected first and changed in a second pass, because a Dictionary
                // can't be modified while it is enumerated. The removed item's key is dropped and
                // each key above lIndex moves down one, e.g. a key at 7 becomes 6 after removing
                // index 3.
                List<string> oRemoveQueue = new List<string>();
                foreach (KeyValuePair<string, keyvalue> oKeyValPair in _colKeyedAccess)
                {
                    oKeyValue = oKeyValPair.Value;
                    if (oKeyValue.lIndex == lIndex)
                    {
                        oRemoveQueue.Add(oKeyValue.sKey);
                    }
                    else if (oKeyValue.lIndex > lIndex)
                    {
                        oRemoveQueue.Add(oKeyValue.sKey);
                    }
                }
                foreach (string oKey in oRemoveQueue)
                {
                    oKeyValue = _colKeyedAccess[oKey];
                    if (oKeyValue.lIndex == lIndex)
                    {
                        _colKeyedAccess.Remove(oKeyValue.sKey);
                    }
                    else if (oKeyValue.lIndex > lIndex)
                    {
                        _colKeyedAccess.Remove(oKeyValue.sKey);
                        oKeyValue.lIndex--;
                        _colKeyedAccess.Add(oKeyValue.sKey, oKeyValue);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the collection using the supplied comparison, keeping the keys with their items.
        /// </summary>
        /// <param name="comparison">Comparison used to order the items.</param>
        public void Sort(Comparison<T> comparison)
        {
            // Sorts positions rather than nodes: Array.Sort orders the indexes 0..Count-1 by
            // comparing the items at those indexes, so the list isn't touched until the order is
            // known. Array.Sort isn't stable, so equal items may change their relative order.
            int[] indexArray = Enumerable.Range(0, Count).ToArray();

            Array.Sort(indexArray, (int l, int r) => comparison(this[l], this[r]));

            // Items and node keys are copied into a temporary collection in sorted order, and then
            // this collection is cleared and refilled. The refill rebuilds the key map with the
            // new indexes.
            CoCollection<T> col = new CoCollection<T>();
            if (_bKeyedAccessEnabled)
                col.EnableKeyedAccess();

            // Reconstruct the main collection
            for (int i = 0; i < indexArray.Length; i++)
            {
                // Keys are read from the nodes, so they stay with their items.
                if (_bKeyedAccessEnabled)
                    col.Add(this[indexArray[i]], this.get_Node(indexArray[i]).Key);
                else
                    col.Add(this[indexArray[i]]);
            }

            this.Clear();

            for (int i = 0; i < col.Count; i++)
            {
                if (_bKeyedAccessEnabled)
                    this.Add(col[i], col.get_Node(i).Key);
                else
                    this.Add(col[i]);
            }
        }

        /// <summary>
        /// Pushes a snapshot holding the same item references, not clones, plus a copy of every key
        /// entry. A rollback therefore restores which items sit where, but not changes made inside
        /// the items.
        /// </summary>
        public void BeginStateRef()
        {
            Dictionary<string, keyvalue> colKeyCopy = new Dictionary<string, keyvalue>();

            if (_colCopyStack == null)
            {
                _colCopyStack = new System.Collections.Generic.Stack<CoCollection<T>>();
                // The key snapshot stack is created only if keyed access is on when the first
                // snapshot is taken.
                if (_bKeyedAccessEnabled == true)
                {
                    _colKeyCopyStack = new System.Collections.Generic.Stack<System.Collections.Generic.Dictionary<string, keyvalue>>();
                }
            }
            CoCollection<T> m = new CoCollection<T>();
            for (int i = 0; i < Count; i++)
            {
                m.Add(this[i]);
            }
            _colCopyStack.Push(m);
            m = null;

            if (_bKeyedAccessEnabled == true)
            {
                foreach (KeyValuePair<string, keyvalue> oKeyValPair in _colKeyedAccess)
                {
                    CoCollection<T>.keyvalue oKeyValue = oKeyValPair.Value;
                    CoCollection<T>.keyvalue oKeyValueCopy = new keyvalue();
                    oKeyValueCopy.lIndex = oKeyValue.lIndex;
                    oKeyValueCopy.sKey = oKeyValue.sKey;
                    colKeyCopy.Add(oKeyValueCopy.sKey, oKeyValueCopy);
                }
                _colKeyCopyStack.Push(colKeyCopy);
            }
        }

        /// <summary>
        /// Works like BeginStateRef, except that each item is cloned through IClonableObject, so a
        /// rollback also undoes changes made inside the items. An item type without that interface
        /// fails with ApplicationException before anything is pushed.
        /// </summary>
        public void BeginState()
        {
            Dictionary<string, keyvalue> colKeyCopy = new Dictionary<string, keyvalue>();

            if (_colCopyStack == null)
            {
                _colCopyStack = new Stack<CoCollection<T>>();
                if (_bKeyedAccessEnabled == true)
                {
                    _colKeyCopyStack = new Stack<Dictionary<string, keyvalue>>();
                }
            }

            CoCollection<T> m = new CoCollection<T>();
            T oClone = null;
            for (int i = 0; i < Count; i++)
            {
                try
                {
                    oClone = (T)((IClonableObject)this[i]).Clone();
                }
                catch (InvalidCastException)
                {
                    throw new ApplicationException("Type " + typeof(T).ToString() + " in this CoCollection must be IClonableObject to utilize state bookmarking.");
                }
                m.Add(oClone);
                oClone = null;
            }
            _colCopyStack.Push(m);
            m = null;

            if (_bKeyedAccessEnabled == true)
            {
                foreach (KeyValuePair<string, keyvalue> oKeyValPair in _colKeyedAccess)
                {
                    CoCollection<T>.keyvalue oKeyValue = oKeyValPair.Value;
                    CoCollection<T>.keyvalue oKeyValueCopy = new keyvalue();
                    oKeyValueCopy.lIndex = oKeyValue.lIndex;
                    oKeyValueCopy.sKey = oKeyValue.sKey;
                    colKeyCopy.Add(oKeyValueCopy.sKey, oKeyValueCopy);
                }
                _colKeyCopyStack.Push(colKeyCopy);
            }
        }

        /// <summary>
        /// Keeps the current contents and drops the newest snapshot, together with its key copy
        /// when keyed. Clearing the snapshot collection only unlinks its nodes; the items
        /// themselves aren't touched. Before any snapshot stack exists, nothing happens.
        /// </summary>
        public void CommitState()
        {
            CoCollection<T> m = null;
            if (_colCopyStack != null)
            {
                m = _colCopyStack.Pop();
            }
            if (m != null)
            {
                m.Clear();
                m = null;        // Let the GC catch the memory.
                if (_bKeyedAccessEnabled == true && _colKeyCopyStack != null)
                {
                    _colKeyCopyStack.Pop();
                }
            }
        }

        /// <summary>
        /// Replaces the contents with the newest snapshot, and returns without changes when none is
        /// pending. The items are re-added without keys and the saved key map is then installed
        /// whole. Its indexes match because the snapshot kept the items in the same order.
        /// </summary>
        public void RollbackState()
        {
            if (_colCopyStack == null || _colCopyStack.Count == 0)
            {
                return;
            }
            CoCollection<T> m = null;
            m = _colCopyStack.Pop();
            Dictionary<string, keyvalue> d = null;
            if (m != null)
            {
                Clear();
                for (int i = 0; i < m.Count; i++)
                {
                    Add(m[i]);
                }
                m.Clear();
                m = null;        // Let the GC catch the memory.

                if (_bKeyedAccessEnabled == true)
                {
                    if (_colKeyCopyStack != null)
                    {
                        d = _colKeyCopyStack.Pop();
                    }
                    if (d != null)
                    {
                        _colKeyedAccess = d;
                        // The nodes get their keys back too, since Sort reads keys from the nodes.
                        foreach (keyvalue oKeyValue in d.Values)
                        {
                            get_Node(oKeyValue.lIndex).Key = oKeyValue.sKey;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bookmarks the state of the items at the given indexes.  Keyed access shouldn't be turned on.
        /// </summary>
        /// <param name="oIndexes">Indexes of the items to bookmark.</param>
        public void BeginState_ByIndexes(List<int> oIndexes)
        {
            // Clones only the listed items and records the list and the current count. The list
            // object itself is pushed, so later appends and the Clear in commit or rollback change
            // the caller's list. Keyed access is refused only on the call that creates the
            // snapshot stack.
            Dictionary<string, keyvalue> colKeyCopy = new Dictionary<string, keyvalue>();

            if (_colCopyStack == null)
            {
                _colCopyStack = new Stack<CoCollection<T>>();
                if (_bKeyedAccessEnabled == true)
                {
                    throw new ApplicationException("BeginState_ByIndexes: This does not support keyed access.");
                }
            }

            if (_colCopyInTransactionIndexesStack == null)
            {
                _colCopyInTransactionIndexesStack = new Stack<List<int>>();
            }
            if (_colCopyInTransactionCountStack == null)
            {
                _colCopyInTransactionCountStack = new Stack<int>();
            }
            CoCollection<T> m = new CoCollection<T>();
            T oClone = null;

            for (int i = 0; i < oIndexes.Count; i++)
            {
                try
                {
                    oClone = (T)((IClonableObject)this[oIndexes[i]]).Clone();
                }
                catch (InvalidCastException)
                {
                    throw new ApplicationException("Type " + typeof(T).ToString() + " in this CoCollection must be IClonableObject to utilize state bookmarking.");
                }
                m.Add(oClone);
                oClone = null;
            }
            _colCopyStack.Push(m);
            m = null;
            _colCopyInTransactionIndexesStack.Push(oIndexes);

            // The count at this point lets RollbackState_ByIndexes remove the items added
            // afterwards.
            int lCurCount = Count;
            _colCopyInTransactionCountStack.Push(lCurCount);
            
            oIndexes = null;
        }

        /// <summary>
        /// Adds one more index to the bookmark started by BeginState_ByIndexes.
        /// </summary>
        /// <param name="iAdditionalIndex">Index of the item to add to the bookmark.</param>
        public void BeginState_ByIndexes_AppendTo(int iAdditionalIndex)
        {
            // Pops the newest snapshot, its index list and its count, and adds a clone of the item
            // at iAdditionalIndex if that index isn't tracked yet. All three are then pushed back,
            // so a rollback restores the item as it is at this moment.
            if (_colCopyStack == null || _colCopyStack.Count == 0)
            {
                throw new ApplicationException("BeginState_ByIndexes_AppendTo can only be called after BeginState_ByIndexes.");
            }

            CoCollection<T> m = null;
            m = _colCopyStack.Pop();

            List<int> i = null;
            if (_colCopyInTransactionIndexesStack != null)
            {
                i = _colCopyInTransactionIndexesStack.Pop();
            }

            int j = 0;

            if (_colCopyInTransactionCountStack != null)
            {
                j = _colCopyInTransactionCountStack.Pop();
            }

            // Clones and indexes are matched by position, so their counts must agree.
            if (m.Count != i.Count)
            {
                throw new ApplicationException("BeginState_ByIndexes_AppendTo: Collection Copy and Indexes don't match");
            }

            if (_colCopyInTransactionIndexesStack == null)
            {
                _colCopyInTransactionIndexesStack = new Stack<List<int>>();
            }

            if (_colCopyInTransactionCountStack == null)
            {
                _colCopyInTransactionCountStack = new Stack<int>();
            }

            bool bExists = false;

            // An index that is already tracked is skipped, so the first clone taken for it is the
            // one kept.
            for (int k = 0; k < i.Count; k++)
            {
                if (i[k] == iAdditionalIndex)
                {
                    bExists = true;
                }
            }
            if (!bExists)
            {
                T oClone = null;
                oClone = (T)((IClonableObject)this[iAdditionalIndex]).Clone();
                m.Add(oClone);
                i.Add(iAdditionalIndex);
            }
            _colCopyStack.Push(m);
            m = null;

            _colCopyInTransactionIndexesStack.Push(i);
            _colCopyInTransactionCountStack.Push(j);
            i = null;
        }

        /// <summary>
        /// Commit.
        /// </summary>
        public void CommitState_ByIndexes()
        {
            // Drops the newest index snapshot, with its index list and count, from all three
            // stacks and leaves the items as they are.
            CoCollection<T> m = null;
            if (_colCopyStack != null)
            {
                m = _colCopyStack.Pop();
            }
            List<int> oIndexes = null;
            if (_colCopyInTransactionIndexesStack != null)
            {
                oIndexes = _colCopyInTransactionIndexesStack.Pop();
            }
            if (_colCopyInTransactionCountStack != null)
            {
                _colCopyInTransactionCountStack.Pop();
            }
            if (m.Count != oIndexes.Count)
            {
                throw new ApplicationException("CommitState_ByIndexes: Collection Copy and Indexes don't match");
            }

            if (m != null)
            {
                m.Clear();
                m = null;        // Let the GC catch the memory.
            }
            if (oIndexes != null)
            {
                oIndexes.Clear();
                oIndexes = null;
            }
        }

        /// <summary>
        /// Rollback.
        /// </summary>
        public void RollbackState_ByIndexes()
        {
            // Nothing happens when no snapshot is pending.
            if (_colCopyStack == null || _colCopyStack.Count == 0)
            {
                return;
            }

            CoCollection<T> m = null;
            m = _colCopyStack.Pop();

            List<int> oIndexes = null;
            if (_colCopyInTransactionIndexesStack != null)
            {
                oIndexes = _colCopyInTransactionIndexesStack.Pop();
            }
            int i = 0;
            if (_colCopyInTransactionCountStack != null)
            {
                i = _colCopyInTransactionCountStack.Pop();
            }
            if (m.Count != oIndexes.Count)
            {
                throw new ApplicationException("CommitState_ByIndexes: Collection Copy and Indexes don't match");
            }
            // Puts each clone back into the node at its recorded index, replacing only the data,
            // so the recorded indexes must still point at the same items. Items past the recorded
            // count are then removed from the end. Example: begun at 10 items tracking [2, 5],
            // then two Adds, so the clones return to 2 and 5 and indexes 11 and 10 are removed.
            if (m != null)
            {
                CoCollectionNode<T> oNode = null;
                for (int j = 0; j < oIndexes.Count; j++)
                {
                    oNode = get_Node(oIndexes[j]);
                    oNode.oData = m[j];
                }
                int lTremove = Consts.INDEX_INVALID;
                while (i < Count)
                {
                    lTremove = Count - 1;
                    Remove(lTremove);
                }
                m.Clear();
                m = null;        // Let the GC catch the memory.
                oIndexes.Clear();
                oIndexes = null;
            }
        }

        /// <summary>
        /// Appends like Add without a key; with pop taking from the end, the two act as a stack.
        /// </summary>
        public void Push(ref T oObject)
        {
            Add(oObject);
        }

        /// <summary>
        /// Returns and removes the last item, or returns null when the collection is empty.
        /// </summary>
        public T pop()
        {
            T oReturnValue;
            oReturnValue = null;
            if (_lCount > 0)
            {
                oReturnValue = this[_lCount - 1];
                Remove(_lCount - 1);
            }
            return oReturnValue;
        }

        /// <summary>
        /// On finalization, drops the snapshot stacks and unlinks all nodes.
        /// </summary>
        ~CoCollection()
        {
            _colCopyStack = null;
            _colKeyCopyStack = null;
            Clear();
        }
    }
}
