/*
 * Provides data access for four kinds of reference records: businesses, basins, positions and
 * religions. It also holds an empty AuthenService. Each of BusinessService, BasinService and
 * PositionService creates its own Entities context and UserRightService, and reads the current
 * HTTP user name when it is constructed, so it needs HttpContext.Current to be set at that point.
 * Their list methods build one query, filter it by a lowercase name substring, count the matches
 * before paging, then page the query and map the entities into DTOs. Save picks insert or update
 * by asking ExistItem whether the DTO's Id is already stored, and guest users cannot save or
 * delete.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class BusinessService
    {
        /// <summary>
        /// Each service instance owns its own context, so entities loaded here are tracked only by
        /// this instance.
        /// </summary>
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once at construction and used only for the guest check; the audit columns below
        /// read the current identity again when they are written.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        //Lấy danh sách đơn vị
        public PageResponseDto<BusinessDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var totalRow = 0;
            // Lists only rows that match the requested Status and are not soft-deleted. Rows are
            // ordered by Id so that Skip and Take cut consistent pages.
            IQueryable<Business> query = from t in db.Businesses
                        where t.Status == Status && t.IsDeleted == false
                        orderby t.Id
                        select t;
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both sides are lowercased so the match ignores case, and the filter is added to
                // the IQueryable so the database runs it.
                query = query.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            // Counted after the keyword filter but before paging, so totalRow is the full number
            // of matches that the caller needs to work out page numbers.
            totalRow = query.Count();

            // A PageSize of zero or less skips paging and returns every match. For example,
            // PageIndex 3 with PageSize 10 skips 20 rows and takes the next 10, and a PageIndex
            // below 1 is treated as page 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            var businesses = query.ToList();
            var items = businesses.ToList().Select(s => new BusinessDto(s, true)).ToList();

            return new PageResponseDto<BusinessDto>(items, totalRow);
        }

        public BusinessDto GetById(int Id)
        {
            // FirstOrDefault yields null when no row has this Id, and that null is passed straight
            // to the BusinessDto constructor.
            var item = db.Businesses.Where(x => x.Id == Id).FirstOrDefault();

            var result = new BusinessDto(item,true);

            return result;
        }

        public BusinessDto GetByUserName(string UserName)
        {
            // User names are compared case-insensitively by lowercasing both sides, and an unknown
            // user gives null.
            var user = db.AspNetUsers.Where(u => u.UserName.ToLower() == UserName.ToLower()).FirstOrDefault();
            if (user == null)
                return null;

            // BusinessCode is compared as text, so the numeric Id is converted to a string for the
            // match. A user with no matching business also gives null.
            var item = db.Businesses.Where(x => x.Id.ToString() == user.BusinessCode).FirstOrDefault();            
            if (item != null)
            {
                return new BusinessDto(item, false);
            }

            return null;
        }

        //---------------------
        //Lưu đơn vị
        //---------------------
        public BusinessDto Save(BusinessDto dto)
        {
            // Guest users get null instead of a saved record.
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;

                // ExistItem uses Any, which loads no entity, so the detached entity built below
                // can later be attached without clashing with a tracked copy.
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                Business _business = new Business();
                // The entity is rebuilt from the DTO on both paths. An update therefore writes the
                // DTO's values for every mapped column instead of merging them with the stored
                // row.
                _business = dto.ToBusiness();
                NotificationTNN _notificationTNN = new NotificationTNN();

                if (!isExist)
                {
                    // New rows start active and not deleted, and the created and modified audit
                    // fields get the same moment and user.
                    _business.Status = true;
                    _business.IsDeleted = false;
                    _business.CreatedTime = DateTime.Now;
                    _business.ModifiedTime = DateTime.Now;
                    _business.CreatedUser = HttpContext.Current.User.Identity.Name;
                    _business.ModifiedUser = HttpContext.Current.User.Identity.Name;


                    db.Businesses.Add(_business);

                    db.SaveChanges();
                }
                else
                {
                    _business.ModifiedTime = DateTime.Now;                    
                    _business.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the detached entity as Modified makes SaveChanges issue an UPDATE of
                    // all its columns, keyed by Id, without loading the stored row first.
                    db.Entry(_business).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }


                // After this the instance's context is disposed, so any later call on this same
                // instance works on a disposed context.
                db.Dispose();
                return new BusinessDto(_business, false);
            }
            else return null;
        }

        //----------------------
        //Xóa đơn vị (update false value)
        //----------------------
        public string Delete(BusinessDto dto)
        {
            // This is a soft delete: the row stays, with Status false and IsDeleted true. GetAll
            // requires IsDeleted to be false, so the row is hidden for either Status value.
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var id = Convert.ToInt32(dto.Id);
                    // The stored row is loaded and tracked here, so only the two flags change and
                    // the other columns keep their stored values.
                    var _business = db.Businesses.Where(x => x.Id == id).FirstOrDefault();
                    _business.Status = false;
                    _business.IsDeleted = true;
                    db.Entry(_business).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                else
                {
                    return "Invalid item";
                }
            }
            // Outcomes come back as message strings rather than exceptions, so callers tell guest,
            // unknown and deleted apart by the text.
            return "Guest user";
        }


        public bool ExistItem(BusinessDto dto)
        {
            // True when any row has the DTO's Id, including a soft-deleted one, so Save updates
            // such a row instead of inserting a new one.
            return db.Businesses.Any(x => x.Id == dto.Id);
        }
    }


    /// <summary>
    /// Follows the same pattern as BusinessService, but GetAll lets the caller choose the DTO
    /// detail flag, and Save returns a message for non-guests and null for guests.
    /// </summary>
    public class BasinService
    {
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        //----------------------
        //Lấy danh sách
        //----------------------
        public PageResponseDto<BasinDto> GetAll(bool Status, string Keyword, bool isDetail, int PageIndex, int PageSize)
        {
            var totalRow = 0;
            IQueryable<Basin> query = from t in db.Basins
                        where t.Status == Status && t.IsDeleted == false
                        orderby t.Id
                        select t;
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            totalRow = query.Count();

            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            var basins = query.ToList();
            // isDetail is passed through unchanged as the second argument of every BasinDto.
            var items = basins.ToList().Select(s => new BasinDto(s, isDetail)).ToList();

            return new PageResponseDto<BasinDto>(items, totalRow);
        }

        //--------------
        //Lấy theo ID
        //--------------
        public BasinDto GetById(int Id)
        {
            var item = db.Basins.Where(x => x.Id == Id).FirstOrDefault();
            var result = new BasinDto(item, true);
            return result;
        }

        //--------------
        //Lưu
        //--------------
        public string Save(BasinDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;

                if (ExistItem(dto))
                {
                    isExist = true;
                }
                Basin _basin = new Basin();
                _basin = dto.ToBasin();

                if (!isExist)
                {
                    // New basins are always stored with ParentId 0, whatever the DTO held.
                    _basin.ParentId = 0;
                    _basin.Status = true;
                    _basin.IsDeleted = false;
                    _basin.CreatedTime = DateTime.Now;
                    _basin.CreatedUser = HttpContext.Current.User.Identity.Name;
                    _basin.ModifiedTime = DateTime.Now;
                    _basin.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Basins.Add(_basin);
                    db.SaveChanges();

                    return "Đã thêm lưu vực mới";
                }
                else
                {                    
                    // Unlike the Business and Position updates, no modified time or user is
                    // stamped here, so those columns take whatever values the DTO mapped.
                    db.Entry(_basin).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            else return null;
        }

        //----------------------
        //Xóa (update false value)
        //----------------------
        public string Delete(BasinDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    // The row is loaded and tracked, so only Status and IsDeleted change. The
                    // basin stays in the table and drops out of GetAll.
                    var id = Convert.ToInt32(dto.Id);
                    var basin = db.Basins.Where(x => x.Id == id).FirstOrDefault();
                    basin.Status = false;
                    basin.IsDeleted = true;
                    db.Entry(basin).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                else
                {
                    return "Invalid item";
                }
            }
            return "Guest user";
        }


        public bool ExistItem(BasinDto dto)
        {
            return db.Basins.Any(x => x.Id == dto.Id);
        }
    }



    public class PositionService
    {
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        //----------------------
        //Lấy danh sách
        //----------------------
        public PageResponseDto<PositionDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            var totalRow = 0;
            // Positions have no status or deletion filter, so every row is listed, ordered by
            // DisplayOrder, before the keyword filter and paging.
            IQueryable<Position> query = from t in db.Positions
                        where true
                        orderby t.DisplayOrder
                        select t;
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            totalRow = query.Count();

            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            var positions = query.ToList();
            var items = positions.ToList().Select(s => new PositionDto(s, false)).ToList();

            return new PageResponseDto<PositionDto>(items, totalRow);
        }

        //--------------
        //Lấy theo ID
        //--------------
        public PositionDto GetById(int Id)
        {
            var item = db.Positions.Where(x => x.Id == Id).FirstOrDefault();
            var result = new PositionDto(item,true);
            return result;
        }

        //--------------
        //Lưu
        //--------------
        public string Save(PositionDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;

                if (ExistItem(dto))
                {
                    isExist = true;
                }
                Position _position = new Position();
                _position = dto.ToPosition();

                if (!isExist)
                {                    
                    _position.IsDeleted = false;
                    _position.CreatedTime = DateTime.Now;
                    _position.CreatedByUser = HttpContext.Current.User.Identity.Name;
                    _position.ModifiedTime = DateTime.Now;
                    _position.ModifiedByUser = HttpContext.Current.User.Identity.Name;
                    // Any display order not above 0 is reset to 0. For example, -3 becomes 0 while
                    // 5 is kept. This applies only on insert.
                    if (!(_position.DisplayOrder > 0))
                    {
                        _position.DisplayOrder = 0;
                    }                    
                    db.Positions.Add(_position);
                    db.SaveChanges();

                    return "Đã thêm chức vụ mới";
                }
                else
                {
                    _position.ModifiedTime = DateTime.Now;
                    _position.ModifiedByUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(_position).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin chức vụ đã được cập nhật";
                }
            }
            else return null;
        }

        //----------------------
        //Xóa
        //----------------------
        public string Delete(PositionDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {                    
                    // Positions are removed from the table for good, not flagged. The name is read
                    // from the removed entity after SaveChanges to build the message.
                    var item = db.Positions.Where(x => x.Id == dto.Id).FirstOrDefault();                    
                    db.Positions.Remove(item);
                    db.SaveChanges();
                    return item.Name + " is Deleted from db";
                }
                else
                {
                    return "Invalid item";
                }
            }
            return "Guest user";
        }


        public bool ExistItem(PositionDto dto)
        {
            return db.Positions.Any(x => x.Id == dto.Id);
        }
    }



    /// <summary>
    /// Holds no state and no members other than an empty constructor.
    /// </summary>
    public class AuthenService
    {        
        public AuthenService()
        {
        }
    }
    /// <summary>
    /// A read-only service with no save or delete and no user-right check. Its single context lives
    /// as long as the instance.
    /// </summary>
    public class ReligionService
    {
        Entities db = new Entities();


        //----------------------
        //Lấy danh sách Tôn giáo
        //----------------------
        public PageResponseDto<ReligionDto> GetAll()
        {
            var totalRow = 0;
            // Every religion row is returned, with no filter, ordering or paging.
            var query = from t in db.Religions
                        where true
                        select t;

            var posts = query.ToList();
            var items = posts.ToList().Select(s => new ReligionDto(s, false)).ToList();

            return new PageResponseDto<ReligionDto>(items, totalRow);
        }

        //----------------------
        //Lấy ra chi tiết 1 Tôn giáo
        //----------------------
        public ReligionDto GetById(int Id)
        {

            // When no row matches, null is passed to the ReligionDto constructor.
            var religion = db.Religions.Where(x => x.Id == Id).FirstOrDefault();
            var item = new ReligionDto(religion, true);
            return item;
        }

        public bool ExistReligion(ReligionDto dto)
        {
            // True when a row with the DTO's Id exists.
            var result = db.Religions.Any(x => x.Id == dto.Id);
            return result;
        }
    }
}
