/*
 * Checks ExactorEucLogic and ExactorEucSvc on category numbers made of a root digit and three
 * two-digit blocks, such as 1 01 01 01. The level counts the filled blocks, the ceiling is the
 * value of the next sibling, and a child must sit exactly one level below its parent inside the
 * parent's range. The service lists the roots and the direct children of a category.
 */
using System;
using System.Linq;
using quateMex;
using Xunit;

namespace Backend.Tests.quateMex
{
    public class ExactorEucTests
    {
        [Fact]
        public void LevelsCeilingsAndChildrenFollowTheTwoDigitBlocks()
        {
            ExactorEucLogic logic = new ExactorEucLogic();
            // 999999 has only six digits, so it has no valid level and gives -1.
            Assert.Equal(new[] { 1, 2, 3, 4, -1 }, new[] { 1000000, 1010000, 1010100, 1010101, 999999 }.Select(logic.GetLevel));
            Assert.Equal(2000000, logic.GetCategoryCeiling(1000000));
            Assert.Equal(1020000, logic.GetCategoryCeiling(1010000));
            Assert.Equal(1010200, logic.GetCategoryCeiling(1010100));
            Assert.True(logic.IsCategoryChildOf(1010000, 1000000));
            // 1010100 is two levels under 1000000, so it is not a direct child; 2010000 lies
            // outside the range from 1000000 up to the ceiling 2000000.
            Assert.False(logic.IsCategoryChildOf(1010100, 1000000));
            Assert.False(logic.IsCategoryChildOf(2010000, 1000000));
            // Code pads the value to eight digits after the EUC- prefix.
            Assert.Equal("EUC-01010101", new ExactorEuc(1010101, "Licenses", "").Code);
            Assert.Equal("", logic.GetEUC(5));
        }

        [Fact]
        public void CatalogueGivesRootsAndTheDirectChildrenOfACategory()
        {
            ExactorEucSvc svc = new ExactorEucSvc();
            Assert.All(svc.GetRoots(), e => Assert.Equal(0, e.Value % 1000000));
            Assert.Equal("Software & Hardware", svc.GetRoots()[0].Name);
            Assert.Equal(new[] { 1010100, 1010200 }, svc.GetForCategory(new ExactorEuc(1010000, "", "")).Select(e => e.Value));
            ExactorEuc leaf = new ExactorEuc(1010101, "", "");
            // A leaf has no children, so the category itself is returned as the same instance.
            Assert.Same(leaf, svc.GetForCategory(leaf).Single());
            Assert.Empty(svc.GetForCategory(new ExactorEuc(5, "", "")));
        }
    }
}
