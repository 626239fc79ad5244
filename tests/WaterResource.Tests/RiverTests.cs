using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service;
using Xunit;

namespace WaterResource.Tests
{
    public class RiverTests
    {
        [Fact]
        public void SavedRiversAreListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var service = new RiverService();
            Assert.Equal("Đã thêm quốc gia mới", service.Save(new RiverDto { Name = "Sông Hồng " + tag, BasinId = 7 }));
            Assert.Equal("Đã thêm quốc gia mới", service.Save(new RiverDto { Name = "Sông Đà " + tag, BasinId = 7 }));

            var page = service.GetAll(0, true, tag.ToUpper(), 1, 1);
            Assert.Equal(2, page.TotalCount);
            var first = Assert.Single(page.ListData);
            Assert.Equal("Sông Hồng " + tag, service.GetById(first.Id).Name);
            Assert.Equal("Sông Đà " + tag, service.GetAll(0, true, tag, 2, 1).ListData.Single().Name);

            Assert.Equal("Item is Deleted", new RiverService().Delete(new RiverDto { Id = first.Id }));
            Assert.Equal(new[] { "Sông Đà " + tag }, new RiverService().GetAll(0, true, tag, 1, 10).ListData.Select(x => x.Name));
            Assert.Equal("Invalid item", new RiverService().Delete(new RiverDto { Id = -1 }));
        }

        [Fact]
        public void ProviderTranslatesWhatTheServicesAsk()
        {
            using (var db = new Entities())
            {
                string tag = TestUsers.Tag();
                var river = new River { Name = "Sông Mã " + tag, BasinId = 3, Status = true, IsDeleted = false };
                db.Rivers.Add(river);
                db.SaveChanges();
                Assert.True(river.Id > 0);

                var ids = new[] { river.Id, -5 }.ToList();
                Assert.Equal(river.Id, db.Rivers.Where(x => ids.Contains(x.Id)).Select(x => x.Id).Single());
                Assert.True(db.Rivers.Any(x => x.Name.ToLower().Contains("mã " + tag)));
                Assert.Equal(river.Id, db.Rivers.Where(x => x.Name.StartsWith("Sông Mã") && x.Name.EndsWith(tag)).OrderBy(x => x.Id).Skip(0).Take(1).Single().Id);
                Assert.Equal(river.CreatedTime == null, db.Rivers.Any(x => x.Id == river.Id && x.CreatedTime == null));

                using (var other = new Entities())
                {
                    var detached = new River { Id = river.Id, Name = "Sông Lam " + tag, BasinId = 4, Status = true, IsDeleted = false };
                    other.Entry(detached).State = System.Data.Entity.EntityState.Modified;
                    other.SaveChanges();
                }
                using (var fresh = new Entities())
                {
                    var saved = fresh.Rivers.Single(x => x.Id == river.Id);
                    Assert.Equal("Sông Lam " + tag, saved.Name);
                    Assert.Equal(4, saved.BasinId);
                }
            }
        }
    }
}
