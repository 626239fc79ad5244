/*
 * Lists, loads, saves and deletes function rows, which PermissionService later reads for permit
 * codes and names. Unlike the dashboard and department services, it makes no guest check.
 */
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class FunctionService
    {
        private Entities db = new Entities();

        public PageResponseDto<FunctionDto> GetAll()
        {
            var total = 0;
            // There is no filter or paging, so the total equals the number of returned rows.
            var query = db.Functions.OrderBy(t => t.DisplayOrder);
            total = query.Count();

            var list = query.ToList().Select(s => new FunctionDto(s, false)).ToList();

            return new PageResponseDto<FunctionDto>(list, total);
        }

        public FunctionDto GetById(int Id)
        {
            var item = db.Functions.Where(x => x.Id == Id).FirstOrDefault();
            return new FunctionDto(item, true);
        }

        public string Save(FunctionDto dto)
        {
            var isUpdate = false;

            // A positive Id updates the row by marking the entity Modified; otherwise the DTO is
            // added as a new row.
            if (dto.Id > 0)
            {
                isUpdate = true;
            }

            var entity = new Function();
            entity = dto.ToFunction();

            if (!isUpdate)
            {
                db.Functions.Add(entity);
                db.SaveChanges();
                return "Đã thêm quốc gia mới";
            }

            db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return "Thông tin quốc gia đã được cập nhật";
        }

        public string Delete(FunctionDto dto)
        {
            // Only a positive Id is accepted, and the removed row's PermitName is included in the
            // result message.
            if (dto.Id > 0)
            {
                var id = System.Convert.ToInt32(dto.Id);
                var item = db.Functions.Where(x => x.Id == id).FirstOrDefault();
                db.Functions.Remove(item);
                db.SaveChanges();
                return item.PermitName + " is Deleted from db";
            }
            else
            {
                return "Invalid item";
            }
        }
    }
}
