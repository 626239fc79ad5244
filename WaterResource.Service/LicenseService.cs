/*
 * Manages water-use licenses stored through the Entities context: filtered and paged listing,
 * per-year chart counts, an unpaged listing, lookup by id, save with revocation handling, soft
 * delete, and PDF attachment upload and removal under /LocalFiles/pdf/Licenses. GetAll and
 * CountLicense narrow a database query on non-deleted licenses by the caller's roles through
 * UserRightService, then load the rows and enrich each DTO with construction, type and related
 * data through further per-row queries. CountLicenseForChart enriches first and filters in memory
 * through ApplyFilters, because some of its criteria read the enriched construction fields. Save
 * and Delete write a notification row and then dispose the shared context, so no database work
 * should follow them on the same instance.
 */
using System;
using WaterResource.Service.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class LicenseService
    {
        /// <summary>
        /// One context per service instance, shared by every method; Save and Delete dispose it at
        /// the end, so later calls on the same instance that touch the database will fail.
        /// </summary>
        private Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once when the service is constructed, so the service must be created inside an HTTP
        /// request; outside one HttpContext.Current is null and this initializer throws. Every role
        /// check and ownership filter below compares against this value.
        /// </summary>
        readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<LicenseDto> GetAll(int parentId, int constructionId, int businessId, int licensingTypeId, int typeOfConstructionId, int startYear, int endYear, int districtId, int basinId, int aquiferId, int effect, Int32 licensingAuthorities, bool isDetail, bool status, string keyword, int pageIndex, int pageSize)
        {
            // Newest signing date first; the later Where calls keep this order, and the page is
            // cut from it in memory. Ids of zero or less and soft-deleted rows are excluded.
            IQueryable<License> query = db.Licenses.OrderByDescending(x => x.SignDate).Where(x => x.Id > 0 && x.IsDeleted == false);

            //Check permission
            if (userRightService.IsInRole(user, "Construction"))
            {
                // Role filters stack, so a user in several roles must pass each matching filter. A
                // Construction-role user keeps only licenses whose construction carries their user
                // name, compared case-insensitively.
                query = query.Where(x => db.Constructions.Where(c => c.UserName.ToLower() == this.user.ToLower()).Select(c => c.Id).Contains(x.ConstructionId.Value));
            }
            if (userRightService.IsInRole(user, "Business"))
            {
                // Business-role users are limited in the same way through the license's business.
                query = query.Where(x => db.Businesses.Where(c => c.UserName.ToLower() == this.user.ToLower()).Select(c => c.Id).Contains(x.BusinessId.Value));
            }
            if (userRightService.IsInRole(user, "District"))
            {
                // District-role users keep licenses whose construction DistrictId equals the
                // AccountType of their own AspNetUsers row.
                query = query.Where(x => db.Constructions.Where(c => c.DistrictId == db.AspNetUsers.Where(u => u.UserName.ToLower() == this.user.ToLower()).FirstOrDefault().AccountType).Select(c => c.Id).Contains(x.ConstructionId.Value));
            }

            // Each numeric filter treats zero or less as not set, so callers pass 0 to skip it.
            if (parentId > 0)
            {
                query = query.Where(x => x.ParentId == parentId);
            }
            if (businessId > 0)
            {
                query = query.Where(x => x.BusinessId == businessId);
            }
            if (constructionId > 0)
            {
                query = query.Where(x => x.ConstructionId == constructionId);
            }
            if (licensingTypeId > 0)
            {
                query = query.Where(x => x.LicensingTypeId == licensingTypeId);
            }
            // Only 0 and 1 filter by authority; any other value, such as -1, keeps all
            // authorities.
            if (licensingAuthorities == 0 || licensingAuthorities == 1)
            {
                query = query.Where(x => x.LicensingAuthorities == licensingAuthorities);
            }
            // Applies only when both bounds are positive, spanning the first day of startYear to
            // 31 December of endYear.
            if (startYear > 0 && endYear > 0)
            {
                query = query.Where(x => x.SignDate >= new DateTime(startYear, 1, 1) && x.SignDate <= new DateTime(endYear, 12, 31));
            }

            //Apply keyword filter
            if (!string.IsNullOrEmpty(keyword))
            {
                // Case-insensitive substring match on the license number only.
                query = query.Where(x => x.LicenseNumber.ToLower().Contains(keyword.ToLower()));
            }

            //Apply effect filter
            if (effect > 0)
            {
                // The cases compare ExpireDate with the current time when the query runs. Cases 1
                // to 3 exclude revoked licenses, and case 3 keeps those expiring within the next
                // 180 days, a bound computed once before the query. Values above 4 match no case
                // and filter nothing.
                switch (effect)
                {
                    case 1: // Còn hiệu lực
                        query = query.Where(x => x.ExpireDate >= DateTime.Now && (bool)x.IsRevoked == false);
                        break;
                    case 2: // Hết hiệu lực
                        query = query.Where(x => x.ExpireDate < DateTime.Now && (bool)x.IsRevoked == false);
                        break;
                    case 3: // Sắp hết hiệu lực trong 180 ngày
                        var expireDate = DateTime.Now.AddDays(180);
                        query = query.Where(x => x.ExpireDate <= expireDate && x.ExpireDate >= DateTime.Now && (bool)x.IsRevoked == false);
                        break;
                    case 4: // Giấy phép thu hồi
                        query = query.Where(x => (bool)x.IsRevoked == true);
                        break;
                }
            }

            //Apply type of construction filter
            if (typeOfConstructionId > 0)
            {
                // Ids 1, 2 and 3 are treated as parent types: their child type ids are loaded into
                // a list first, so the construction subquery matches any child, e.g. 2 keeps
                // licenses whose construction type has ParentId 2. Other ids must equal the
                // construction's own type.
                if (typeOfConstructionId == 1 || typeOfConstructionId == 2 || typeOfConstructionId == 3)
                {
                    var parTypeOfConIds = db.TypeOfConstructions.Where(x => x.ParentId == typeOfConstructionId).Select(x => x.Id).ToList();
                    query = query.Where(x => db.Constructions.Where(c => parTypeOfConIds.Contains((int)c.TypeOfConstructionId)).Select(c => c.Id).Contains((int)x.ConstructionId));
                }
                else
                {
                    query = query.Where(x => db.Constructions.Where(c => c.TypeOfConstructionId == typeOfConstructionId).Select(c => c.Id).Contains((int)x.ConstructionId));
                }
            }

            // Apply basin filter
            if (basinId > 0)
            {
                // Basin, district and aquifer filters all go through the license's construction,
                // so a license is kept only if its construction matches.
                query = query.Where(x => db.Constructions.Where(c => c.BasinId == basinId).Select(c => c.Id).Contains((int)x.ConstructionId));
            }

            // Apply district filter
            if (districtId > 0)
            {
                query = query.Where(x => db.Constructions.Where(c => c.DistrictId == districtId).Select(c => c.Id).Contains((int)x.ConstructionId));
            }

            // Apply aquifer filter
            if (aquiferId > 0)
            {
                query = query.Where(x => db.Constructions.Where(c => c.AquiferId == aquiferId).Select(c => c.Id).Contains((int)x.ConstructionId));
            }
            // Everything above runs as one database query. From here rows are loaded and each DTO
            // is enriched with several extra queries per license, so cost grows with the number of
            // matches rather than with the page size.
            var all = query.ToList().Select(s =>
            {
                var dt = new LicenseDto(s);

                //License Fee
                var licenseFeeIds = db.LicenseLicenseFees.Where(x => x.LicenseId == s.Id).Select(x => x.LicenseFeeId).ToList();
                // Fees are linked through LicenseLicenseFees: the fee ids found for this license
                // select the fee rows, which are mapped to DTOs in memory.
                dt.LicenseFees = db.LicenseFees.Where(x => licenseFeeIds.Contains(x.Id)).ToList().Select(lf => { return new LicenseFeeDto(lf); }).ToList();

                // Business
                dt.Business = new BusinessDto(db.Businesses.FirstOrDefault(x => x.Id == s.BusinessId)) ?? new BusinessDto();

                // Construction
                dt.Construction = new ConstructionDto(db.Constructions.FirstOrDefault(x => x.Id == s.ConstructionId)) ?? new ConstructionDto();
                if (dt.Construction != null)
                {
                    // Inspections of the license's construction are attached to the construction
                    // DTO.
                    List<Inspection> inspections = db.Inspections.Where(x => x.ConstructionId == dt.Construction.Id).ToList();

                    dt.Construction.Inspection = inspections.Select(x => new InspectionDto(x)).ToList();

                    var typeOfCons = db.TypeOfConstructions.FirstOrDefault(x => x.Id == dt.Construction.TypeOfConstructionId);
                    if (typeOfCons != null)
                    {
                        // The parent of the construction's type is looked up so its id and slug
                        // can be copied onto both the license and construction DTOs, which is what
                        // the parent-type filters and chart categories read.
                        var parTypeOfCons = db.TypeOfConstructions.FirstOrDefault(x => x.Id == typeOfCons.ParentId);
                        if (parTypeOfCons != null)
                        {
                            dt.ParentConstructionId = parTypeOfCons.Id;
                            dt.Construction.ParentConstructionId = parTypeOfCons.Id;
                            dt.Construction.ParentTypeSlug = parTypeOfCons.TypeSlug;
                            // Under parent 2 the license keeps its own type slug as
                            // ParentConstructionType; under any other parent it takes the parent's
                            // slug. Save and Delete read this field from the DTO they receive and
                            // pass it to GetUrl to build the notification link.
                            if (parTypeOfCons.Id == 2)  // Thăm dò
                            {
                                dt.ParentConstructionType = typeOfCons.TypeSlug;
                            }
                            else
                            {
                                dt.ParentConstructionType = parTypeOfCons.TypeSlug;
                            }
                        }
                        dt.ConstructionType = typeOfCons.TypeName;
                        dt.TypeSlug = typeOfCons.TypeSlug;
                        dt.TypeOfConstructionId = typeOfCons.Id;
                        dt.Construction.TypeSlug = typeOfCons.TypeSlug;
                        dt.Construction.ConstructionTypeName = typeOfCons.TypeName;

                        // Basin, river and aquifer names are filled only when the construction
                        // type was found; a missing lookup row leaves the name null.
                        dt.Construction.BasinName = db.Basins.FirstOrDefault(x => x.Id == dt.Construction.BasinId)?.Name;
                        dt.Construction.RiverName = db.Rivers.FirstOrDefault(x => x.Id == dt.Construction.RiverId)?.Name;
                        dt.Construction.AquiferName = db.Aquifers.FirstOrDefault(x => x.Id == dt.Construction.AquiferId)?.Name;
                    }
                }

                //License Type
                dt.LicenseTypeName = db.LicensingTypes.FirstOrDefault(x => x.Id == s.LicensingTypeId)?.Name;

                // OldLicense holds the license whose Id equals this license's ParentId.
                dt.OldLicense = new LicenseDto(db.Licenses.FirstOrDefault(x => x.Id == s.ParentId)) ?? new LicenseDto();

                //MiningPurpose
                var mpurposes = db.MiningPurposes.Where(x => x.LicenseId == s.Id).ToList();
                dt.MiningPurposes = mpurposes.Select(mp => { return new MiningPurposeDto(mp); }).ToList();
                // Location is the commune of the license's construction.
                dt.Location = new CommuneDto(db.Communes.Where(x => x.Id == dt.Construction.CommuneId).FirstOrDefault()) ?? new CommuneDto();

                return dt;
            }).ToList();

            // Counted over every match before paging, so the caller gets the total for page
            // navigation.
            var count = all.Count();

            // A pageSize of zero or less returns every match. Otherwise pages are 1-based and an
            // index below 1 becomes 1; e.g. pageIndex 3 with pageSize 10 skips 20 rows and takes
            // at most 10.
            if (pageSize > 0)
            {
                if (pageIndex < 1)
                {
                    pageIndex = 1;
                }
                all = all.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();

            }
            return new PageResponseDto<LicenseDto>(all, count);

        }

        /// <summary>
        /// Loads every non-deleted license, fills only the construction and type fields that
        /// ApplyFilters and the categories read, filters in memory, then counts signings per
        /// category and year. The work is synchronous; the Task only wraps the finished result.
        /// </summary>
        public Task<LicenseStatisticsDto> CountLicenseForChart(int constructionId, int businessId, int licensingTypeId, int typeOfConstructionId, int startYear, int endYear, int districtId, int basinId, int aquiferId, int effect, Int32 licensingAuthorities)
        {
            // No role filter is applied here; ApplyFilters applies the role restriction after
            // enrichment.
            IQueryable<License> query = db.Licenses.OrderBy(x => x.SignDate).Where(x => x.Id > 0 && x.IsDeleted == false);
            var data = query.ToList().Select(s =>
            {
                var dt = new LicenseDto(s);

                // Construction
                dt.Construction = new ConstructionDto(db.Constructions.FirstOrDefault(x => x.Id == s.ConstructionId)) ?? new ConstructionDto();
                if (dt.Construction != null)
                {
                    var typeOfCons = db.TypeOfConstructions.FirstOrDefault(x => x.Id == dt.Construction.TypeOfConstructionId);
                    if (typeOfCons != null)
                    {
                        var parTypeOfCons = db.TypeOfConstructions.FirstOrDefault(x => x.Id == typeOfCons.ParentId);
                        if (parTypeOfCons != null)
                        {
                            dt.Construction.ParentConstructionId = parTypeOfCons.Id;
                        }
                        dt.TypeOfConstructionId = typeOfCons.Id;
                    }
                }

                return dt;
            }).ToList();

            // parentId is passed as 0 and keyword as empty, so those two filters are skipped.
            data = ApplyFilters(data, 0, businessId, licensingTypeId, licensingAuthorities, startYear, endYear, effect, "", constructionId, aquiferId, districtId, basinId, typeOfConstructionId);
            // Five fixed categories: two match the construction's parent type (1 and 3) and three
            // its exact type (8, 9 and 10). Each list is filtered from the full data on its own.
            var list = new List<(string, List<LicenseDto>)>
            {
                ("Khai thác sử dụng nước mặt", data.Where(l => l.Construction.ParentConstructionId == 1).ToList()),
                ("Khai thác sử dụng nước dưới đất", data.Where(l => l.Construction.TypeOfConstructionId == 8).ToList()),
                ("Thăm dò nước dưới đất", data.Where(l => l.Construction.TypeOfConstructionId == 9).ToList()),
                ("Hành nghề khoan", data.Where(l => l.Construction.TypeOfConstructionId == 10).ToList()),
                ("Xả thải vào nguồn nước", data.Where(l => l.Construction.ParentConstructionId == 3).ToList())
            };
            // One entry per year from startYear to endYear inclusive, e.g. 2020 to 2023 gives four
            // years. If endYear is below startYear - 1 the count is negative and Enumerable.Range
            // throws ArgumentOutOfRangeException; with both at zero the range holds only year 0,
            // so every count is zero.
            int[] distinctYears = Enumerable.Range(startYear, endYear - startYear + 1).ToArray();


            // Five colors, index-aligned with the five categories in list order.
            string[] colors = new[]
            {
                "rgb(106, 179, 230)",
                "rgb(0, 61, 126)",
                "rgb(125, 95, 58)",
                "rgb(0, 178, 151)",
                "rgb(244, 153, 23)"
            };

            var series = new List<ApexChartSeriesDto>();

            foreach (var (category, categoryData) in list)
            {
                var values = new int[distinctYears.Length];

                // values[i] is the number of the category's licenses signed in distinctYears[i],
                // so index 0 counts signings in startYear.
                for (int i = 0; i < distinctYears.Length; i++)
                {
                    values[i] = categoryData.Count(gp => gp.SignDate.Year == distinctYears[i]);
                }

                series.Add(new ApexChartSeriesDto
                {
                    name = category,
                    data = values.ToList()
                });
            }

            var licensesStatistics = new LicenseStatisticsDto
            {
                color = colors,
                year = distinctYears,
                series = series
            };
            return Task.FromResult(licensesStatistics);
        }

        /// <summary>
        /// Returns every non-deleted license visible to the current user, oldest signing first,
        /// with construction type ids filled and no paging.
        /// </summary>
        public PageResponseDto<LicenseDto> CountLicense()
        {
            IQueryable<License> query = db.Licenses.OrderBy(x => x.SignDate).Where(x => x.Id > 0 && x.IsDeleted == false);

            //Check permission
            if (userRightService.IsInRole(user, "Construction"))
            {
                query = query.Where(x => db.Constructions.Where(c => c.UserName.ToLower() == this.user.ToLower()).Select(c => c.Id).Contains(x.ConstructionId.Value));
            }
            if (userRightService.IsInRole(user, "Business"))
            {
                query = query.Where(x => db.Businesses.Where(c => c.UserName.ToLower() == this.user.ToLower()).Select(c => c.Id).Contains(x.BusinessId.Value));
            }
            if (userRightService.IsInRole(user, "District"))
            {
                query = query.Where(x => db.Constructions.Where(c => c.DistrictId == db.AspNetUsers.Where(u => u.UserName.ToLower() == this.user.ToLower()).FirstOrDefault().AccountType).Select(c => c.Id).Contains(x.ConstructionId.Value));
            }

            // Counted in the database before loading; no rows are removed afterwards, so the count
            // matches the returned list.
            var count = query.Count();

            var all = query.ToList().Select(s =>
            {
                var dt = new LicenseDto(s, true);

                // Construction
                dt.Construction = new ConstructionDto(db.Constructions.FirstOrDefault(x => x.Id == s.ConstructionId)) ?? new ConstructionDto();
                if (dt.Construction != null)
                {

                    var typeOfCons = db.TypeOfConstructions.FirstOrDefault(x => x.Id == dt.Construction.TypeOfConstructionId);
                    if (typeOfCons != null)
                    {
                        var parTypeOfCons = db.TypeOfConstructions.FirstOrDefault(x => x.Id == typeOfCons.ParentId);
                        if (parTypeOfCons != null)
                        {
                            dt.Construction.ParentConstructionId = parTypeOfCons.Id;
                        }
                        dt.TypeOfConstructionId = typeOfCons.Id;
                    }
                }

                return dt;
            }).ToList();

            return new PageResponseDto<LicenseDto>(all, count);

        }

        /// <summary>
        /// Filters already-enriched DTOs in memory with the same zero-means-skip rules as GetAll.
        /// The construction filters read x.Construction, so the DTOs need the construction filled
        /// in as CountLicenseForChart does.
        /// </summary>
        private List<LicenseDto> ApplyFilters(List<LicenseDto> licenses, int parentId, int businessId, int licensingTypeId, int licensingAuthorities, int startYear, int endYear, int effect, string keyword, int constructionId, int aquiferId, int districtId, int basinId, int typeOfConstructionId)
        {
            if (parentId > 0)
            {
                licenses = licenses.Where(x => x.ParentId == parentId).ToList();
            }
            if (businessId > 0)
            {
                licenses = licenses.Where(x => x.BusinessId == businessId).ToList();
            }
            if (licensingTypeId > 0)
            {
                licenses = licenses.Where(x => x.LicensingTypeId == licensingTypeId).ToList();
            }
            if (licensingAuthorities == 0 || licensingAuthorities == 1)
            {
                licenses = licenses.Where(x => x.LicensingAuthorities == licensingAuthorities).ToList();
            }
            if (startYear > 0 && endYear > 0)
            {
                var startDate = new DateTime(startYear, 1, 1);
                var endDate = new DateTime(endYear, 12, 31);
                licenses = licenses.Where(x => x.SignDate >= startDate && x.SignDate <= endDate).ToList();
            }

            //Apply effect filter
            if (effect > 0)
            {
                // IsRevoked.Value needs the flag set on every DTO; a null flag throws
                // InvalidOperationException once one of these cases runs.
                switch (effect)
                {
                    case 1: // Còn hiệu lực
                        licenses = licenses.Where(x => x.ExpireDate >= DateTime.Now && !x.IsRevoked.Value).ToList();
                        break;
                    case 2: // Hết hiệu lực
                        licenses = licenses.Where(x => x.ExpireDate < DateTime.Now && !x.IsRevoked.Value).ToList();
                        break;
                    case 3: // Sắp hết hiệu lực trong 180 ngày
                        var expireDate = DateTime.Now.AddDays(180);
                        licenses = licenses.Where(x => x.ExpireDate <= expireDate && x.ExpireDate >= DateTime.Now && !x.IsRevoked.Value).ToList();
                        break;
                    case 4: // Giấy phép thu hồi
                        licenses = licenses.Where(x => x.IsRevoked.Value).ToList();
                        break;
                }
            }

            //Apply keyword filter
            if (!string.IsNullOrEmpty(keyword))
            {
                var myKeyword = keyword.ToLower();
                licenses = licenses.Where(x => x.LicenseNumber.ToLower().Contains(myKeyword)).ToList();
            }
            if (constructionId > 0)
            {
                licenses = licenses.Where(x => x.ConstructionId == constructionId).ToList();
            }
            if (aquiferId > 0)
            {
                licenses = licenses.Where(x => x.Construction.AquiferId == aquiferId).ToList();
            }
            if (districtId > 0)
            {
                licenses = licenses.Where(x => x.Construction.DistrictId == districtId).ToList();
            }
            if (basinId > 0)
            {
                licenses = licenses.Where(x => x.Construction.BasinId == basinId).ToList();
            }
            if (typeOfConstructionId > 0)
            {
                licenses = licenses.Where(l =>
                {
                    // Like GetAll, ids 1 to 3 match the parent type, but here through the
                    // ParentConstructionId stored on the construction DTO rather than through a
                    // child-type query.
                    if (typeOfConstructionId == 1 || typeOfConstructionId == 2 || typeOfConstructionId == 3)
                    {
                        return l.Construction.ParentConstructionId == typeOfConstructionId;
                    }
                    return l.Construction.TypeOfConstructionId == typeOfConstructionId;
                }).ToList();
            }

            //Check permission
            if (userRightService.IsInRole(user, "Default") || userRightService.IsInRole(user, "Construction"))
            {
                // Default and Construction users keep only licenses whose construction user name
                // equals theirs case-insensitively; a construction with no user name never
                // matches. There is no Business-role filter here.
                licenses = licenses.Where(x => x.Construction.UserName?.ToLower() == user.ToLower()).ToList();
            }
            if (userRightService.IsInRole(user, "District"))
            {
                // District users are limited to constructions whose DistrictId equals their
                // AccountType; if their account row is not found, no district restriction applies.
                var currentUser = db.AspNetUsers.FirstOrDefault(x => x.UserName.ToLower() == user.ToLower());
                if (currentUser != null)
                {
                    licenses = licenses.Where(x => x.Construction.DistrictId == currentUser.AccountType).ToList();
                }
            }
            return licenses;
        }

        /// <summary>
        /// Looks the license up by id without checking IsDeleted, so soft-deleted licenses are
        /// still returned.
        /// </summary>
        public LicenseDto GetById(int Id)
        {
            var license = db.Licenses.Where(x => x.Id == Id).FirstOrDefault();
            var dt = new LicenseDto(license, true);

            return dt;
        }

        public LicenseDto Save(LicenseDto dto)
        {

            // Guest users get null and nothing is written.
            if (!userRightService.IsGuestUser(user))
            {
                bool exist = false;
                // An Id already in the table selects the update path; any other Id inserts.
                if (ExistItem(dto))
                {
                    exist = true;
                }

                License item = new License();

                item = dto.ToLicense();
                NotificationTNN notification = new NotificationTNN();

                //save new row
                if (!exist)
                {
                    // New licenses start active, not deleted and not revoked, with creation and
                    // modification stamps set to the current user and time.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.IsRevoked = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Licenses.Add(item);
                    db.SaveChanges();
                    notification.NotifyContent = HttpContext.Current.User.Identity.Name + " đã thêm mới " + item.LicenseNumber;
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the entity built from the DTO as Modified writes every mapped column
                    // from the DTO's values; only ModifiedTime and ModifiedUser are stamped here.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    notification.NotifyContent = HttpContext.Current.User.Identity.Name + " đã cập nhật " + item.LicenseNumber;
                }
                // A license of type 5 revokes its parent: the license named by ParentId is flagged
                // IsRevoked and given this license's ConstructionId. It runs after the main save,
                // so both inserts and updates trigger it.
                if (item.LicensingTypeId == 5) // Thu hồi giấy phép
                {
                    var license = db.Licenses.Where(x => item.ParentId == x.Id).FirstOrDefault();
                    license.IsRevoked = true;
                    license.ConstructionId = item.ConstructionId;
                    db.Entry(license).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                notification.IsError = false;
                notification.NotifyTitle = "Giấy phép: " + item.LicenseNumber;
                // The link is the license list path for the segment from GetUrl, with the license
                // number in the kw query parameter.
                notification.Url = "/giay-phep/" + this.GetUrl(dto.ParentConstructionType) + "?kw=" + item.LicenseNumber;
                notification.Time = DateTime.Now;
                db.NotificationTNNs.Add(notification);
                db.SaveChanges();
                // The context is disposed here, so this service instance can no longer reach the
                // database.
                db.Dispose();
                return new LicenseDto(item, true);
            }
            return null;

        }

        /// <summary>
        /// Maps a type slug to a URL segment of the license pages; any other value, including null,
        /// gives an empty segment.
        /// </summary>
        private string GetUrl(string TypeName)
        {
            switch (TypeName)
            {
                case "nuocmat":
                    return "nuoc-mat";
                case "xathai":
                    return "xa-thai";
                case "khaithac":
                    return "khai-thac-nuoc-duoi-dat";
                case "thamdo":
                    return "tham-do-nuoc-duoi-dat";
                case "hanhnghekhoan":
                    return "anh-nghe-khoan-nuoc-duoi-dat";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Soft delete: the row stays but is flagged deleted and inactive, which hides it from
        /// GetAll, CountLicense and CountLicenseForChart. The result is a message string rather
        /// than an exception.
        /// </summary>
        public string Delete(LicenseDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                // A null DTO or an Id not in the table gives "Invalid item".
                if (ExistItem(dto))
                {
                    License item = db.Licenses.Where(x => x.Id == dto.Id).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    NotificationTNN notification = new NotificationTNN()
                    {
                        IsError = false,
                        Time = DateTime.Now,
                        NotifyContent = HttpContext.Current.User.Identity.Name + " đã xóa " + item.LicenseNumber,
                        Url = "/giay-phep/" + this.GetUrl(dto.ParentConstructionType) + "?kw=" + item.LicenseNumber,
                        NotifyTitle = item.LicenseNumber,
                    };
                    db.NotificationTNNs.Add(notification);
                    db.SaveChanges();
                    db.Dispose();

                    return item.LicenseNumber + " is Deleted from db";
                }
                else
                {
                    return "Invalid item";
                }
            }
            return "Guest User is not edit";
        }
        /// <summary>
        /// True when any license row, deleted or not, has the DTO's Id; a null DTO gives false.
        /// </summary>
        public bool ExistItem(LicenseDto dto)
        {
            if (dto == null)
            {
                return false;
            }

            return db.Licenses.Any(x => x.Id == dto.Id);
        }

        /// <summary>
        /// Saves each posted file as Name.pdf in a FolderName subfolder of the Licenses PDF root
        /// and records the file name in the license column chosen by the form key. Returns false
        /// when no files are posted or a folder check fails.
        /// </summary>
        public bool Upload(int Id, string FolderName, string Name)
        {
            var request = HttpContext.Current;
            if (request.Request.Files.Count > 0)
            {
                for (int i = 0; i < request.Request.Files.Count; i++)
                {
                    var postedFile = System.Web.HttpContext.Current.Request.Files[i];
                    var key = HttpContext.Current.Request.Files.GetKey(i);
                    // Zero-length parts are skipped.
                    if (postedFile.ContentLength > 0 && postedFile != null)
                    {
                        //get the path to save uploaded files            
                        var subPath = "/LocalFiles/pdf/Licenses/" + FolderName;
                        // The mapped subfolder is checked against the root through IsInFolder
                        // before any directory is created. A false result ends the whole upload
                        // with false, and files saved earlier in the loop stay on disk.
                        if (!CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/pdf/Licenses/"), HostingEnvironment.MapPath(subPath))) return false;
                        bool exists = System.IO.Directory.Exists(HostingEnvironment.MapPath(subPath));
                        if (!exists)
                            System.IO.Directory.CreateDirectory(HostingEnvironment.MapPath(subPath));
                        // set filename and combine it with path
                        var fileName = Name + ".pdf";
                        var path = System.IO.Path.Combine(HostingEnvironment.MapPath(subPath), fileName);
                        // The full file path gets the same IsInFolder check against the subfolder
                        // before writing.
                        if (!CommonClass.IsInFolder(HostingEnvironment.MapPath(subPath), path)) return false;

                        //save file
                        postedFile.SaveAs(path);

                        //save ref to db
                        License license = db.Licenses.Where(x => x.Id == Id).FirstOrDefault();
                        // Only the keys LicenseFile, RelatedDocumentFile and LicenseRequestFile
                        // set a column; a file under any other key is still saved, and only the
                        // modification stamp changes.
                        if (key.Equals("LicenseFile")) { license.LicenseFile = fileName; }
                        if (key.Equals("RelatedDocumentFile")) { license.RelatedDocumentFile = fileName; }
                        if (key.Equals("LicenseRequestFile")) { license.LicenseRequestFile = fileName; }
                        license.ModifiedTime = DateTime.Now;
                        license.ModifiedUser = HttpContext.Current.User.Identity.Name;

                        db.Entry(license).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                    }
                }
                // True once any file was posted, even if every part was empty.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes up to two PDFs from a license folder. Each name is handled on its own: it must
        /// be non-empty, pass the IsInFolder check against the Licenses root and exist on disk.
        /// Returns false only when both names are empty, otherwise true, even if nothing was
        /// deleted.
        /// </summary>
        public bool DeleteFile(string FileName1, string FileName2, string FolderName)
        {
            var serverFolder = HostingEnvironment.MapPath("/LocalFiles/pdf/Licenses/" + FolderName);

            if (string.IsNullOrEmpty(FileName1) && string.IsNullOrEmpty(FileName2))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(FileName1) && CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/pdf/Licenses/"), System.IO.Path.Combine(serverFolder, FileName1)) && System.IO.File.Exists(System.IO.Path.Combine(serverFolder, FileName1)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(serverFolder, FileName1));
            }

            if (!string.IsNullOrEmpty(FileName2) && CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/pdf/Licenses/"), System.IO.Path.Combine(serverFolder, FileName2)) && System.IO.File.Exists(System.IO.Path.Combine(serverFolder, FileName2)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(serverFolder, FileName2));
            }
            return true;
        }
    }
}
