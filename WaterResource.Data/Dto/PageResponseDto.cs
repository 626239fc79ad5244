/*
 * Wraps paged query results for any element type. Each constructor fills only its own subset of
 * fields and leaves the rest null or zero.
 */
using System.Collections.Generic;

namespace WaterResource.Data.Dto
{
    public class PageResponseDto<T>
    {
        public IList<T> ListData { get; set; }
        public List<List<T>> ListDatas { get; set; }
        public IList<T> ListMoreData { get; set; }
        public int TotalCount { get; set; }
        public int TotalCountMore { get; set; }
        public string Inform { get; set; }

        public PageResponseDto()
        { }

        /// <summary>
        /// Single-list form: ListDatas, ListMoreData and Inform stay null, and TotalCountMore stays
        /// zero.
        /// </summary>
        public PageResponseDto(IList<T> ListData, int TotalCount)
        {
            this.ListData = ListData;
            this.TotalCount = TotalCount;
        }

        /// <summary>
        /// Grouped form, holding a list of lists under one count.
        /// </summary>
        public PageResponseDto(List<List<T>> ListDatas, int TotalCount)
        {
            this.ListDatas = ListDatas;
            this.TotalCount = TotalCount;
        }

        /// <summary>
        /// Message-only form. All lists stay null and both counts stay zero.
        /// </summary>
        public PageResponseDto(string Inform)
        {
            this.Inform = Inform;
        }

        /// <summary>
        /// Two-list form: each list comes with its own count, so callers can return a main set and
        /// an extra set together.
        /// </summary>
        public PageResponseDto(IList<T> ListData, IList<T> ListMoreData, int TotalCount, int TotalCountMore)
        {
            this.ListData = ListData;
            this.ListMoreData = ListMoreData;
            this.TotalCount = TotalCount;
            this.TotalCountMore = TotalCountMore;
        }
    }
}
