/*
 * Reads, counts, saves and soft-deletes construction records through one Entity Framework context
 * per service instance, and narrows reads by the current user's roles. GetAll builds a filtered
 * query ordered by Id and counts it before paging. It then loads the page and fills each row with
 * type, detail, license, fee, inspection, business and place-name lookups. Save and Delete refuse
 * guest users, use ExistItem to choose insert or update (or whether to delete), add a notification
 * row after the entity change, and then dispose the context, so it can't be used again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class ConstructionService
    {
        /// <summary>
        /// Every method shares this single context, so entities loaded or attached in one call stay
        /// tracked for later calls on the same instance.
        /// </summary>
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once when the service is constructed, so the service has to be created while
        /// HttpContext.Current has a request user.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// Id filters skip at zero or below. LicensingAuthorities filters only at 0 or 1, and
        /// LicenseId only changes the result when it is 0.
        /// </summary>
        public PageResponseDto<ConstructionDto> GetAll(int TypeOfConstructionId, int LicenseId, int ProvinceId, int DistrictId, int CommuneId, int BasinId, int StartDate, bool Status, int LicensingAuthorities, string Keyword, int PageIndex, int PageSize)
        {
            var total = 0;
            // Ordering by Id before filtering gives Skip/Take a stable order for paging. Rows with
            // Id 0 or below and soft-deleted rows are excluded.
            var resultQuery = db.Constructions.OrderBy(x => x.Id).Where(x => x.Id > 0 && x.IsDeleted == false);

            // Check the user role and filter the data accordingly
            if (userRightService.IsInRole(user, "Construction"))
            {
                // The role filters add up, so a user in several roles sees only rows that pass
                // every matching filter.
                resultQuery = resultQuery.Where(x => x.UserName != null && x.UserName.ToLower() == user.ToLower());
            }
            if (userRightService.IsInRole(user, "District"))
            {
                // A district user's AccountType value is compared with the construction's
                // DistrictId, using a subquery inside the same SQL statement.
                resultQuery = resultQuery.Where(x => x.DistrictId == db.AspNetUsers.FirstOrDefault(u => u.UserName == user).AccountType);
            }
            if (userRightService.IsInRole(user, "Business"))
            {
                // License construction ids for the user's business are loaded into memory first,
                // and Contains then becomes an IN list against them.
                var constructionIdsOfBusiness = db.Licenses.Where(x => x.BusinessId == db.Businesses.FirstOrDefault(b => b.UserName == user).Id).Select(x => x.ConstructionId).ToList();
                resultQuery = resultQuery.Where(c => constructionIdsOfBusiness.Contains(c.Id));
            }

            // Apply filters based on the search criteria
            if (TypeOfConstructionId > 0)
            {
                // Values 1 to 3 select fixed sets of type ids, and larger values match one type
                // exactly. For example, 2 keeps rows whose type id is 8, 9, 10 or 16.
                if (TypeOfConstructionId == 1)
                {
                    var typeOfConstructionIds = new List<int> { 4, 5, 6, 11, 12, 13, 14, 15 };
                    resultQuery = resultQuery.Where(x => typeOfConstructionIds.Contains(x.TypeOfConstructionId.Value));
                }
                else if (TypeOfConstructionId == 2)
                {
                    var typeOfConstructionIds = new List<int> { 8, 9, 10, 16 };
                    resultQuery = resultQuery.Where(x => typeOfConstructionIds.Contains(x.TypeOfConstructionId.Value));
                }
                else if (TypeOfConstructionId == 3)
                {
                    var typeOfConstructionIds = new List<int> { 17, 18, 19, 20, 21, 22, 23 };
                    resultQuery = resultQuery.Where(x => typeOfConstructionIds.Contains(x.TypeOfConstructionId.Value));
                }
                else if (TypeOfConstructionId > 3)
                {
                    resultQuery = resultQuery.Where(x => x.TypeOfConstructionId == TypeOfConstructionId);
                }
            }

            if (ProvinceId > 0)
                resultQuery = resultQuery.Where(x => x.ProvinceId == ProvinceId);
            if (DistrictId > 0)
                resultQuery = resultQuery.Where(x => x.DistrictId == DistrictId);
            if (CommuneId > 0)
                resultQuery = resultQuery.Where(x => x.CommuneId == CommuneId);
            // A StartDate of 0 keeps rows with StartDate before the current year. A positive value
            // keeps rows at or below it, and a negative value adds no filter.
            if (StartDate == 0)
                resultQuery = resultQuery.Where(x => x.StartDate < DateTime.Now.Year);
            if (StartDate > 0)
                resultQuery = resultQuery.Where(x => x.StartDate <= StartDate);
            if (BasinId > 0)
                resultQuery = resultQuery.Where(x => x.BasinId == BasinId);

            // The match is a case-insensitive substring test on either the name or the code.
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                resultQuery = resultQuery.Where(x => x.ConstructionName.ToLower().Contains(mykeyword) || x.ConstructionCode.ToLower().Contains(mykeyword));
            }

            // Keeps constructions with at least one license whose LicensingAuthorities equals the
            // argument. The Distinct subquery stays in SQL.
            if (LicensingAuthorities == 0 || LicensingAuthorities == 1)
            {
                var constructionIds = db.Licenses.Where(l => l.LicensingAuthorities == LicensingAuthorities).Select(c => c.ConstructionId).Distinct();
                resultQuery = resultQuery.Where(x => constructionIds.Contains(x.Id));
            }

            // With LicenseId 0, only constructions that appear in no license row are kept, because
            // the exclusion list holds every non-zero ConstructionId in Licenses.
            if (LicenseId == 0)
            {
                var constructionIdsWithLicenses = db.Licenses.Where(x => x.ConstructionId != 0).Select(x => x.ConstructionId).ToList();
                resultQuery = resultQuery.Where(c => !constructionIdsWithLicenses.Contains(c.Id));
            }

            // Counted before Skip/Take, so total is the full match count the caller pages through.
            total = resultQuery.Count();

            // Apply paging only if needed
            if (PageSize > 0)
            {
                // A PageIndex of 3 with PageSize 10 skips 20 rows and takes 10. A PageSize of 0 or
                // less returns every match.
                if (PageIndex < 1)
                    PageIndex = 1;
                resultQuery = resultQuery.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // Manually join TypeOfConstructions
            var typeOfConstructionData = db.TypeOfConstructions.ToList();

            // The page is loaded with ToList before the statement-bodied Select, so each DTO is
            // built in memory. Types are looked up in the preloaded list rather than queried per
            // row.
            var result = resultQuery.ToList().Select(s =>
            {
                var ConstructionDto = new ConstructionDto(s, false);

                var typeOfConstruction = typeOfConstructionData.FirstOrDefault(t => t.Id == s.TypeOfConstructionId);
                if (typeOfConstruction != null)
                {
                    // Parent id and parent slug are set only when the type's ParentId points to an
                    // existing type row.
                    var parentTypeOfConstruction = typeOfConstructionData.FirstOrDefault(t => t.Id == typeOfConstruction.ParentId);
                    if (parentTypeOfConstruction != null)
                    {
                        ConstructionDto.ParentConstructionId = parentTypeOfConstruction.Id;
                        ConstructionDto.ParentTypeSlug = parentTypeOfConstruction.TypeSlug;
                    }
                    ConstructionDto.TypeSlug = typeOfConstruction.TypeSlug;
                    ConstructionDto.ConstructionTypeName = typeOfConstruction.TypeName;
                }

                // This and the following lookups each run their own query for every row on the
                // page.
                var ConstructionItem = db.ConstructionDetails.Where(x => x.ConstructionId == s.Id).ToList();
                ConstructionDto.ConstructionItems = ConstructionItem?.Select(ci => new ConstructionDetailDto(ci, false)).ToList() ?? new List<ConstructionDetailDto>();

                // Licenses come back newest SignDate first, and that order is kept in the DTO
                // list.
                var licenses = db.Licenses.Where(x => x.ConstructionId == s.Id).OrderByDescending(x => x.SignDate).ToList();
                if (licenses.Any())
                {
                    ConstructionDto.Licenses = licenses.Select(ci => new LicenseDto(ci, false)).ToList();

                    var licenseIds = licenses.Select(l => l.Id).ToList();
                    // Fee ids are collected through the link table across all of this
                    // construction's licenses, so the fees cover every license.
                    var licenseFeeIds = db.LicenseLicenseFees
                        .Where(x => licenseIds.Contains(x.LicenseId))
                        .Select(lf => lf.LicenseFeeId)
                        .ToList();

                    var licenseFees = db.LicenseFees
                        .Where(x => licenseFeeIds.Contains(x.Id))
                        .ToList();

                    ConstructionDto.LicenseFees = licenseFees?.Select(ci => new LicenseFeeDto(ci, false)).ToList() ?? new List<LicenseFeeDto>();
                }

                // Only inspections with Status true are included. When there are none, Inspection
                // keeps whatever value the DTO constructor gave it.
                var inspections = db.Inspections.Where(x => x.ConstructionId == s.Id && x.Status == true).ToList();
                if (inspections.Any())
                {
                    ConstructionDto.Inspection = inspections?.Select(i => new InspectionDto(i, false)).ToList() ?? new List<InspectionDto>();
                }

                // The business comes from whichever license row the database returns first for
                // this construction, not from the newest by SignDate.
                var business = db.Businesses.FirstOrDefault(b => b.Id == db.Licenses.FirstOrDefault(l => l.ConstructionId == s.Id).BusinessId);
                if (business != null)
                {
                    ConstructionDto.Business = new BusinessDto(business, false);
                }

                // Additional properties
                ConstructionDto.ProvinceName = db.Provinces.FirstOrDefault(x => x.Id == s.ProvinceId)?.CityName;
                // Missing place rows leave these names null through the null-conditional access.
                ConstructionDto.DistrictName = db.Districts.FirstOrDefault(x => x.Id == s.DistrictId)?.DistrictName;
                ConstructionDto.CommuneName = db.Communes.FirstOrDefault(x => x.Id == s.CommuneId)?.CommuneName;
                ConstructionDto.BasinName = db.Basins.FirstOrDefault(x => x.Id == s.BasinId)?.Name;
                ConstructionDto.RiverName = db.Rivers.FirstOrDefault(x => x.Id == s.RiverId)?.Name;
                ConstructionDto.AquiferName = db.Aquifers.FirstOrDefault(x => x.Id == s.AquiferId)?.Name;

                return ConstructionDto;
            }).ToList();

            return new PageResponseDto<ConstructionDto>(result, total);
        }
        /// <summary>
        /// Returns every non-deleted construction sorted by name, with total equal to the list
        /// length.
        /// </summary>
        public PageResponseDto<ConstructionDto> CountConstruction()
        {
            var total = 0;
            var resultQuery = db.Constructions.OrderBy(x => x.ConstructionName).Where(x => x.Id > 0 && x.IsDeleted == false);
            total = resultQuery.Count();
            var result = resultQuery.ToList().Select(s => new ConstructionDto(s, true)).ToList();
            return new PageResponseDto<ConstructionDto>(result, total);
        }
        /// <summary>
        /// Matches by Id only, so soft-deleted rows are returned too.
        /// </summary>
        public ConstructionDto GetById(int Id)
        {
            var result = db.Constructions.Where(x => x.Id == Id).FirstOrDefault();
            return new ConstructionDto(result, true);
        }
        /// <summary>
        /// Guests get null. If the Id already exists, the record is updated; otherwise a new one is
        /// inserted with Status true, not deleted, and both timestamps set.
        /// </summary>
        public ConstructionDto Save(ConstructionDto dto)
        {
            if (userRightService.IsGuestUser(user))
            {
                return null;
            }

            var check = false;
            if (ExistItem(dto)) { check = true; }
            Construction Construction = new Construction();
            Construction = dto.ToConstruction();
            NotificationTNN notificationTNN = new NotificationTNN();
            if (!check)
            {
                Construction.Status = true;
                Construction.IsDeleted = false;
                Construction.CreatedTime = DateTime.Now;
                Construction.CreatedUser = HttpContext.Current.User.Identity.Name;
                Construction.ModifiedTime = DateTime.Now;
                Construction.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Constructions.Add(Construction);
                // Saving the construction first gives a new row its key before the notification is
                // written in a second SaveChanges.
                db.SaveChanges();

                notificationTNN.NotifyContent = HttpContext.Current.User.Identity.Name + " đã thêm mới " + Construction.ConstructionName;
            }
            else
            {
                Construction.ModifiedTime = DateTime.Now;
                Construction.ModifiedUser = HttpContext.Current.User.Identity.Name;
                // Marking the detached entity Modified writes every column from the DTO, including
                // the created fields it carries.
                db.Entry(Construction).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();

                notificationTNN.NotifyContent = HttpContext.Current.User.Identity.Name + " đã cập nhật " + Construction.ConstructionName;
            }
            notificationTNN.IsError = false;
            notificationTNN.Time = DateTime.Now;
            // The path segment comes from the DTO's ParentConstructionId through GetUrl, and the
            // construction name is appended as the query string.
            notificationTNN.Url = "/cong-trinh/" + GetUrl(dto.ParentConstructionId) + "?" + Construction.ConstructionName;
            notificationTNN.NotifyTitle = Construction.ConstructionName;
            db.NotificationTNNs.Add(notificationTNN);
            db.SaveChanges();

            // After this, the shared context is disposed, so later calls on the same instance
            // can't use it.
            db.Dispose();
            return new ConstructionDto(Construction, false);
        }

        /// <summary>
        /// Performs a soft delete by setting IsDeleted and clearing Status. It returns a message
        /// string rather than throwing for guests or unknown ids.
        /// </summary>
        public string Delete(ConstructionDto dto)
        {
            if (userRightService.IsGuestUser(user))
            {
                return "Guest user";
            }
            if (ExistItem(dto))
            {
                // ExistItem has already confirmed the Id, so this loads a tracked entity that is
                // then saved with the flags changed.
                var Construction = db.Constructions.Where(x => x.Id == dto.Id).FirstOrDefault();
                Construction.Status = false;
                Construction.IsDeleted = true;
                db.Entry(Construction).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                var notificationTNN = new NotificationTNN
                {
                    IsError = false,
                    Time = DateTime.Now,
                    NotifyContent = HttpContext.Current.User.Identity.Name + " đã xóa " + Construction.ConstructionName,
                    Url = "/cong-trinh/" + GetUrl(dto.ParentConstructionId) + "?" + Construction.ConstructionName,
                    NotifyTitle = Construction.ConstructionName
                };
                db.NotificationTNNs.Add(notificationTNN);
                db.SaveChanges();
                db.Dispose();
                return Construction.ConstructionName + " Đã bị xoá khỏi CSDL";
            }
            return "Invalid item";
        }

        /// <summary>
        /// Maps ids 1 to 3 to fixed path segments, and any other id gives an empty segment.
        /// </summary>
        private string GetUrl(int id)
        {
            switch (id)
            {
                case 1:
                    return "nuoc-mat";
                case 2:
                    return "nuoc-duoi-dat";
                case 3:
                    return "xa-thai";
                default:
                    return "";
            }
        }



        /// <summary>
        /// Returns false for a null DTO. Otherwise it checks Id alone, so soft-deleted rows count
        /// as existing.
        /// </summary>
        public bool ExistItem(ConstructionDto dto)
        {
            if (dto == null) { return false; }
            return db.Constructions.Any(x => x.Id == dto.Id);
        }
    }
}
