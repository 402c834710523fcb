/*
 * Holds one item in CoCollection's doubly linked list, together with the optional jump links that
 * make up the sparse skip chain. When a node is removed, Remove unlinks it, hands its jump role to
 * the next node if it had one, and then FixShortJumps moves each later jump marker one node
 * forward so the markers stay at the same index positions. The last jump node reached is returned
 * so the collection can keep appending jump nodes after it.
 */
namespace DG.Utils
{
    #region Using Directives

    using System;

    #endregion

    public class CoCollectionNode<T> where T : class
    {
        /// <summary>
        /// Support string for Err.Raise events
        /// </summary>
        private const string ME_NAME = "CoCollectionNode";

        #region Utilities

        /// <summary>
        /// A node counts as a jump node when either jump link is set, so a head with no later jump
        /// node reads as false.
        /// </summary>
        public bool IsJumpNode
        {
            get
            {
                bool bResult = false;
                bResult = false;
                if (this.oJumpNext != null || this.oJumpPrev != null)
                {
                    bResult = true;
                }
                return bResult;
            }
        }

        /// <summary>
        /// Walks back through oPrev to the nearest jump node, or returns null if there is none.
        /// Remove calls it only for nodes that aren't jump nodes.
        /// </summary>
        public CoCollectionNode<T> GetPreviousJumpNode()
        {
            CoCollectionNode<T> pJump = null;
            CoCollectionNode<T> pNode = null;
            if (IsJumpNode == true)
            {
                pJump = oNext;
            }
            else
            {
                pNode = oPrev;
                while (pNode != null)
                {
                    if (pNode.IsJumpNode == true)
                    {
                        pJump = pNode;
                        break;
                    }
                    pNode = pNode.oPrev;
                }
            }
            return pJump;
        }

        public CoCollectionNode<T> Remove()
        {
            CoCollectionNode<T> pTempNode = null;
            bool bWasJump = IsJumpNode;

            if (this.oNext != null)
            {
                this.oNext.oPrev = this.oPrev;
            }
            if (this.oPrev != null)
            {
                this.oPrev.oNext = this.oNext;
            }
            // The next node slides into a removed jump node's index, so it inherits the jump
            // links. If the removed node was the last one, the previous jump node becomes the end
            // of the chain.
            if (bWasJump == true)
            {
                if (this.oJumpPrev != null)
                {
                    this.oJumpPrev.oJumpNext = this.oNext;
                }
                if (this.oNext != null)
                {
                    this.oNext.oJumpPrev = this.oJumpPrev;
                    this.oNext.oJumpNext = this.oJumpNext;
                    if (this.oJumpNext != null)
                    {
                        this.oJumpNext.oJumpPrev = this.oNext;
                    }
                    pTempNode = this.oNext;
                }
                else
                {
                    pTempNode = this.oJumpPrev;
                }
            }
            else
            {
                pTempNode = GetPreviousJumpNode();
            }
            CoCollectionNode<T> fixShortJumps = FixShortJumps(ref pTempNode);
            this.oPrev = null;
            this.oNext = null;
            this.oData = null;
            this.oJumpNext = null;
            this.oJumpPrev = null;
            return fixShortJumps;
        }

        /// <summary>
        /// Starting from a jump node at or before the removed position, moves each later jump
        /// marker to that marker's oNext, since every later node's index dropped by one. A marker
        /// that was the tail has no oNext, so its links are cleared and the chain ends there.
        /// Example: with 2000 items, removing index 500 moves the marker from old 999 (now 998) to
        /// the next node (now 999), and the tail marker at old 1999 is dropped.
        /// </summary>
        CoCollectionNode<T> FixShortJumps(ref CoCollectionNode<T> oShortJumpNode)
        {
            CoCollectionNode<T> lastNode = null;

            while (oShortJumpNode != null)
            {
                lastNode = oShortJumpNode;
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
            return lastNode;
        }        

        #endregion

        #region Public data members

        /// <summary>
        /// Key the item was added with, empty for unkeyed items; Sort and RollbackState read it
        /// from here.
        /// </summary>
        public String Key = "";
        public CoCollectionNode<T> oNext;
        public CoCollectionNode<T> oPrev;
        /// <summary>
        /// Set only on jump nodes and null on all others.
        /// </summary>
        public CoCollectionNode<T> oJumpNext;
        public CoCollectionNode<T> oJumpPrev;
        public T oData;

        #endregion

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public String DebugDisplay
        {
            get{
                return string.Empty;
            }
        }
    }
}
