/*
 * Defines a bare DTO shape: both constructors set nothing on the instance, and ToBase returns a
 * new plain object that carries no data from it.
 */
using System.Data.Entity;
using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class BaseDto
    {
        public BaseDto()
        {

        }

        public BaseDto(object item, bool IsDetail)
        {
            if (item == null)
                return;
          
        }
        public object ToBase()
        {
            var _data = new object();
            return _data;
        }
    }
}
