using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class TieuVungTNNService
    {

        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<TieuVungTNNDto> GetAll(bool Status, string Keyword, bool isDetail, int PageIndex, int PageSize)
        {
            int totalItems = 0;
            var query = db.TieuVungTnns.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!String.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.TenTieuVung.ToLower().Contains(mykeyword));
            }
            totalItems = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            List<TieuVungTNNDto> result = query.ToList().Select(s => {
                return new TieuVungTNNDto(s, isDetail);
            }).ToList();
            return new PageResponseDto<TieuVungTNNDto>(result, totalItems);
        }
        public TieuVungTNNDto GetById(int Id)
        {
            var User = db.TieuVungTnns.Where(x => x.Id == Id).FirstOrDefault();
            return new TieuVungTNNDto(User, true);
        }

        public string Save(TieuVungTNNDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                var User = new TieuVungTnn();
                User = dto.ToTieuVungTNN();
                if (!isExist)
                {
                    User.Status = true;
                    User.IsDeleted = false;
                    User.CreatedTime = DateTime.Now;
                    User.CreatedUser = HttpContext.Current.User.Identity.Name;
                    User.ModifiedTime = DateTime.Now;
                    User.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.TieuVungTnns.Add(User);
                    db.SaveChanges();

                    return "Đã thêm lưu vực mới";
                }
                else
                {

                    db.Entry(User).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();

                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            else
            {
                return null;
            }
        }

        public string Delete(TieuVungTNNDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var cauHinhId = Convert.ToInt32(dto.Id);
                    var isExist = db.TieuVungTnns.Where(x => x.Id == cauHinhId).FirstOrDefault();
                    isExist.Status = false;
                    isExist.IsDeleted = true;
                    db.Entry(isExist).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();

                    return "Item Deleted";
                }
                else
                {
                    return "Invalid item";
                }
            }
            else
            {
                return "Guest user";
            }
        }
        public Boolean ExistItem(TieuVungTNNDto dto)
        {
            return db.TieuVungTnns.Any(x => x.Id == dto.Id);
        }






    }
}
