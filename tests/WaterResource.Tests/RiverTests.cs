/*
 * Calls RiverService directly as the signed-in "tester": two rivers sharing one tag are saved,
 * paged through by that tag, and the first is deleted.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Service;
using Xunit;

namespace WaterResource.Tests
{
    public class RiverTests
    {
        [Fact]
        public void SavedRiversArePagedAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var service = new RiverService();
            Assert.Equal("Đã thêm quốc gia mới", service.Save(new RiverDto { Name = "Sông Hồng " + tag, BasinId = 7 }));
            Assert.Equal("Đã thêm quốc gia mới", service.Save(new RiverDto { Name = "Sông Đà " + tag, BasinId = 7 }));

            // Page size 1: TotalCount counts both rivers while the page holds only the first
            // saved, and the upper-cased tag shows the keyword match ignores case.
            var page = service.GetAll(0, true, tag.ToUpper(), 1, 1);
            Assert.Equal(2, page.TotalCount);
            var first = Assert.Single(page.ListData);
            Assert.Equal("Sông Hồng " + tag, first.Name);
            Assert.Equal("Sông Đà " + tag, service.GetAll(0, true, tag, 2, 1).ListData.Single().Name);

            Assert.Equal("Item is Deleted", new RiverService().Delete(new RiverDto { Id = first.Id }));
            Assert.Equal(new[] { "Sông Đà " + tag }, new RiverService().GetAll(0, true, tag, 1, 10).ListData.Select(x => x.Name));
            // An id of -1 matches no row.
            Assert.Equal("Invalid item", new RiverService().Delete(new RiverDto { Id = -1 }));
        }
    }
}
