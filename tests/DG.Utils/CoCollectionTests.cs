/*
 * Exercises CoCollection and CoCollectionTree: index and key lookup, keys that stay with their
 * items through Insert, Remove, ChangeKey and Sort, duplicate-key failures that leave the
 * collection unchanged, and bounds checks. It also checks index lookups past the jump chain of a
 * 2500-item collection. Finally it covers state snapshots, whole or by index, which need
 * IClonableObject items to copy and which rollback or commit one level at a time.
 */
using System;
using DG.Utils;
using Xunit;

namespace Backend.Tests.DG.Utils
{
    public class CoCollectionTests
    {
        /// <summary>
        /// The Clone method is what lets BeginState snapshot an Item; PlainItem leaves it out, so
        /// StateNeedsClonableItems can test the refusal.
        /// </summary>
        private class Item : ICoCollectable, IClonableObject
        {
            public int V;
            public Item(int v) { V = v; }
            public object Clone() { return new Item(V); }
        }

        private class PlainItem : ICoCollectable { }

        private class TreeItem : ICoTreeCollectable
        {
            public int ParentID { get; set; }
            public int SortOrder { get; set; }
            public int Depth { get; set; }
            public int DetailID { get; set; }
            public bool Hidden { get; set; }
        }

        /// <summary>
        /// Item i gets key keys[i] and the value i, so each value records the position where the
        /// item was first added.
        /// </summary>
        private static CoCollection<Item> Keyed(params string[] keys)
        {
            CoCollection<Item> col = new CoCollection<Item>();
            col.EnableKeyedAccess();
            for (int i = 0; i < keys.Length; i++)
                col.Add(new Item(i), keys[i]);
            return col;
        }

        [Fact]
        public void AddedItemsAreFoundByIndexAndByKey()
        {
            CoCollection<Item> col = Keyed("a", "b", "c");
            Assert.Equal(3, col.Count);
            Assert.Equal(1, col[1].V);
            Assert.Equal(2, col.get_ItemByKey("c").V);
            Assert.True(col.ContainsKey("b"));
        }

        [Fact]
        public void InsertAndRemoveKeepKeysOnTheirItems()
        {
            CoCollection<Item> col = Keyed("a", "b", "c");
            // Inserting at index 0 shifts a, b and c to indexes 1, 2 and 3.
            col.Insert(new Item(9), 0, "z");
            Assert.Equal(0, col.get_IndexByKey("z"));
            Assert.Equal(3, col.get_IndexByKey("c"));
            // Index 1 now holds the item keyed a, so removing it leaves b at 1 and c at 2.
            col.Remove(1);
            Assert.False(col.ContainsKey("a"));
            Assert.Equal(1, col.get_ItemByKey("b").V);
            Assert.Equal(2, col.get_IndexByKey("c"));
            col.ChangeKey("c", "cc");
            Assert.Equal(2, col.get_ItemByKey("cc").V);
            col.Insert(new Item(7), 1);
            Assert.Equal(7, col[1].V);
            Assert.Equal(1, col.get_ItemByKey("b").V);
            Assert.Equal(2, col.get_ItemByKey("cc").V);
        }

        [Fact]
        public void KeysNeedKeyedAccessEnabledBeforeTheFirstItem()
        {
            CoCollection<Item> col = new CoCollection<Item>();
            // A key is refused before EnableKeyedAccess, and once an item is present, enabling
            // keyed access is refused as well.
            Assert.Throws<Exception>(() => col.Add(new Item(1), "k"));
            col.Add(new Item(1));
            Assert.Throws<Exception>(() => col.EnableKeyedAccess());
            Assert.Throws<Exception>(() => col.get_ItemByKey("k"));
        }

        [Fact]
        public void DuplicateKeyLeavesTheCollectionUnchanged()
        {
            CoCollection<Item> col = Keyed("a");
            // The failed Add throws ArgumentException and adds nothing.
            Assert.Throws<ArgumentException>(() => col.Add(new Item(5), "a"));
            Assert.Equal(1, col.Count);
            Assert.Equal(0, col.get_ItemByKey("a").V);
        }

        [Fact]
        public void TreeDuplicateKeyLeavesTheFirstItemsKey()
        {
            CoCollectionTree<TreeItem> tree = new CoCollectionTree<TreeItem>();
            tree.EnableKeyedAccess();
            tree.Add(new TreeItem(), "a");
            Assert.Throws<ArgumentException>(() => tree.Add(new TreeItem(), "a"));
            Assert.Equal(0, tree.get_IndexByKey("a"));
        }

        [Fact]
        public void InsertWithADuplicateKeyLeavesEveryKeyOnItsItem()
        {
            CoCollection<Item> col = Keyed("a", "b", "c");
            // The failed Insert must not shift any keys, even though it targets index 0.
            Assert.Throws<ArgumentException>(() => col.Insert(new Item(9), 0, "b"));
            Assert.Equal(3, col.Count);
            Assert.Equal(0, col.get_ItemByKey("a").V);
            Assert.Equal(2, col.get_ItemByKey("c").V);
        }

        [Fact]
        public void IndexOutsideTheCollectionThrows()
        {
            CoCollection<Item> col = Keyed("a");
            Assert.Throws<IndexOutOfRangeException>(() => col[1]);
            // Only -2 is checked here, not -1.
            Assert.Throws<IndexOutOfRangeException>(() => col[-2]);
        }

        [Fact]
        public void IndexesStayRightPastTheJumpChainAfterInsertAndRemove()
        {
            CoCollection<Item> col = new CoCollection<Item>();
            // With 2500 items, an insert at index 5 means any index k above 5 holds the value k-1.
            // For example, index 999 holds 998. After removing index 0, index k holds k again from
            // 5 up, and index 4 holds the inserted -1.
            for (int i = 0; i < 2500; i++)
                col.Add(new Item(i));
            col.Insert(new Item(-1), 5);
            Assert.Equal(998, col[999].V);
            Assert.Equal(1998, col[1999].V);
            Assert.Equal(2499, col[2500].V);
            col.Remove(0);
            Assert.Equal(1999, col[1999].V);
            Assert.Equal(-1, col[4].V);
        }

        [Fact]
        public void RollbackRestoresItemsValuesAndKeys()
        {
            CoCollection<Item> col = Keyed("a", "b");
            // The snapshot is taken before three kinds of change, a changed value, an Add and a
            // Remove, and the rollback undoes all three.
            col.BeginState();
            col[0].V = 100;
            col.Add(new Item(7), "c");
            col.Remove(1);
            col.RollbackState();
            Assert.Equal(2, col.Count);
            Assert.Equal(0, col.get_ItemByKey("a").V);
            Assert.Equal(1, col.get_ItemByKey("b").V);
            Assert.False(col.ContainsKey("c"));
            // The keys restored by the rollback still follow their items: sorting by descending
            // value moves a to index 1.
            col.Sort((l, r) => r.V.CompareTo(l.V));
            Assert.Equal(1, col.get_IndexByKey("a"));
        }

        [Fact]
        public void CommitKeepsTheChangesAndPopsOneLevel()
        {
            CoCollection<Item> col = Keyed("a");
            col.BeginState();
            col.BeginState();
            col.Add(new Item(1), "b");
            // Commit pops the inner level but keeps b, so the outer rollback removes it. The
            // second rollback has no level left and leaves the count at 1.
            col.CommitState();
            col.RollbackState();
            Assert.Equal(1, col.Count);
            col.RollbackState();
            Assert.Equal(1, col.Count);
        }

        [Fact]
        public void StateByIndexesRestoresMarkedItemsAndDropsAppended()
        {
            CoCollection<Item> col = new CoCollection<Item>();
            col.Add(new Item(0));
            col.Add(new Item(1));
            // Index 1 is marked here and again by AppendTo, along with index 0. The rollback
            // restores both values and drops the item added after the marks.
            col.BeginState_ByIndexes(new System.Collections.Generic.List<int> { 1 });
            col.BeginState_ByIndexes_AppendTo(0);
            col.BeginState_ByIndexes_AppendTo(1);
            col[0].V = 50;
            col[1].V = 51;
            col.Add(new Item(2));
            col.RollbackState_ByIndexes();
            Assert.Equal(2, col.Count);
            Assert.Equal(0, col[0].V);
            Assert.Equal(1, col[1].V);
        }

        [Fact]
        public void StateNeedsClonableItems()
        {
            CoCollection<PlainItem> col = new CoCollection<PlainItem>();
            col.Add(new PlainItem());
            Assert.Throws<ApplicationException>(() => col.BeginState());
        }

        [Fact]
        public void SortKeepsKeysWithTheirItems()
        {
            CoCollection<Item> col = Keyed("a", "b", "c");
            // Descending order puts a, value 0, last. pop then removes that last item, and b keeps
            // its key through ChangeKey and the ascending sort, ending at index 0.
            col.Sort((l, r) => r.V.CompareTo(l.V));
            Assert.Equal(2, col[0].V);
            Assert.Equal(2, col.get_IndexByKey("a"));
            Item it = col.pop();
            Assert.Equal(0, it.V);
            Assert.Equal(2, col.Count);
            col.ChangeKey("b", "bb");
            col.Sort((l, r) => l.V.CompareTo(r.V));
            Assert.Equal(0, col.get_IndexByKey("bb"));
        }
    }
}
