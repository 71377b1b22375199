/*
 * Tests the helper that edits an ObservableCollection in place: adding, removing, moving an item
 * by one place and sorting, each with a Can check that says whether the action applies. Every test
 * works on one collection built by List and checks its contents after each step.
 */
using System.Collections.ObjectModel;
using QualaTo.xSyncClassroom.Common.Utility;
using Xunit;

namespace Tests
{
    public class ObservableCollectionHelperTests
    {
        /// <summary>
        /// params lets each test list its starting items inline.
        /// </summary>
        private static ObservableCollection<string> List(params string[] items)
        {
            return new ObservableCollection<string>(items);
        }

        [Fact]
        public void AddRemove_AndTheirChecks()
        {
            var list = List("a");
            ObservableCollectionHelper.OnAddItem(list, "b");
            Assert.Equal(new[] { "a", "b" }, list);

            Assert.True(ObservableCollectionHelper.CanRemoveItem(list, "a"));
            Assert.False(ObservableCollectionHelper.CanRemoveItem(list, "x"));
            ObservableCollectionHelper.OnRemoveItem(list, "a");
            Assert.Equal(new[] { "b" }, list);

            Assert.True(ObservableCollectionHelper.CanRemoveAllItem(list));
            // Once every item is removed, CanRemoveAllItem turns false, so it requires at least
            // one item.
            ObservableCollectionHelper.OnRemoveAllItem(list);
            Assert.False(ObservableCollectionHelper.CanRemoveAllItem(list));
        }

        [Fact]
        public void Move_SwapsWithTheNeighbour_NotPastTheEnds()
        {
            var list = List("a", "b", "c");
            // Moving b up swaps it with a, and moving a down then swaps it with c, so each move
            // only swaps the item with its neighbour.
            ObservableCollectionHelper.OnMoveItemUp(list, "b");
            Assert.Equal(new[] { "b", "a", "c" }, list);
            ObservableCollectionHelper.OnMoveItemDown(list, "a");
            Assert.Equal(new[] { "b", "c", "a" }, list);

            // b is now first and a is last, so neither can move past an end. null and an item not
            // in the list give false in both directions.
            Assert.False(ObservableCollectionHelper.CanMoveItemUp(list, "b"));
            Assert.False(ObservableCollectionHelper.CanMoveItemDown(list, "a"));
            Assert.True(ObservableCollectionHelper.CanMoveItemUp(list, "a"));
            Assert.True(ObservableCollectionHelper.CanMoveItemDown(list, "b"));
            foreach (string item in new[] { null, "x" })
            {
                Assert.False(ObservableCollectionHelper.CanMoveItemUp(list, item));
                Assert.False(ObservableCollectionHelper.CanMoveItemDown(list, item));
            }
        }

        [Fact]
        public void OrderBy_ReordersTheSameCollection()
        {
            var list = List("b", "c", "a", "b");
            // Sorting keeps the duplicate b and writes the new order back into the same collection
            // object that was passed in.
            ObservableCollectionHelper.OnOrderBy(list, item => item);
            Assert.Equal(new[] { "a", "b", "b", "c" }, list);
            ObservableCollectionHelper.OnOrderByDescending(list, item => item);
            Assert.Equal(new[] { "c", "b", "b", "a" }, list);

            Assert.True(ObservableCollectionHelper.CanOrderBy(list));
            // The check is expected to be true for the four items even though they are already in
            // descending order, and false for a single item. The current order does not decide it.
            Assert.False(ObservableCollectionHelper.CanOrderByDescending(List("a")));
        }
    }
}
