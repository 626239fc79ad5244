/*
 * Reads station measurement rows and shapes them for display, either as a flat list filtered by
 * station code and a time window, or as a day-by-month grid for one year. Both methods load every
 * row into memory, newest first, and do all filtering in memory. GetAll disposes the shared
 * context after its load. GetByYear can work out the year itself from a station's newest record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class StationDataService
    {
        private Entities db = new Entities();

        /// <summary>
        /// GetAll
        /// </summary>
        /// <param name="StationCode"></param>
        /// <param name="StartTime"></param>
        /// <param name="EndTime"></param>
        /// <returns></returns>
        public PageResponseDto<StationDataDto> GetAll(string StationCode, double StartTime, double EndTime)
        {
            int totalCount = 0;
            // Loads every row, newest first, before the context is disposed, so each later filter
            // runs over this in-memory list.
            var sv_result = db.StationDatas.OrderByDescending(t => t.Time).ToList();
            db.Dispose();
            if (!string.IsNullOrEmpty(StationCode))
            {
                var mykeyword = StationCode.ToLower();
                sv_result = sv_result.Where(x => x.StationCode.ToLower().Contains(mykeyword)).ToList();
            }
            // Times are milliseconds counted from midnight 1 January 1970, local time, and NaN or
            // non-positive values skip the bound. Example: StartTime 86,400,000 gives 1970-01-02
            // 00:00.
            if ((!double.IsNaN(StartTime)) && StartTime > 0)
            {
                DateTime startDate = new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(StartTime);
                sv_result = sv_result.Where(x => x.Time >= startDate).ToList();
            }
            if ((!double.IsNaN(EndTime)) && EndTime > 0)
            {
                // The end base is one day later than the start base, so the same value gives a
                // bound 24 hours later. Example: EndTime 86,400,000 gives 1970-01-03 00:00.
                DateTime endDate = new DateTime(1970, 1, 2, 0, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(EndTime);
                sv_result = sv_result.Where(x => x.Time <= endDate).ToList();
            }
            // There is no paging, so the count equals the number of returned rows.
            totalCount = sv_result.Count();
            var response = sv_result.ToList().Select(s => new StationDataDto(s)).ToList();
            return new PageResponseDto<StationDataDto>(response, totalCount);
        }

        /// <summary>
        /// GetByYear
        /// </summary>
        /// <param name="StationCode"></param>
        /// <param name="Year"></param>
        /// <returns></returns>
        public PageResponseDto<StationDataDto> GetByYear(string StationCode, int Year)
        {
            // When a station code is given and Year is 0, the year comes from that station's
            // newest record.
            int totalCount = 0;
            var sv_result = db.StationDatas.OrderByDescending(t => t.Time).ToList();
            // check station code
            if (!string.IsNullOrEmpty(StationCode))
            {
                var mykeyword = StationCode.ToLower();
                sv_result = sv_result.Where(x => x.StationCode.ToLower().Contains(mykeyword)).ToList();

                // year
                if (Year == 0)
                {
                // query year rain
                    var startqueryYear = db.StationDatas.OrderByDescending(t => t.Time).Where(x => x.StationCode.ToLower().Contains(mykeyword)).FirstOrDefault();
                    // If the station has no records, or no station code was given, Year stays 0.
                    // No DateTime has year 0, so the grid then holds only nulls and the count is
                    // 0.
                    if (startqueryYear != null)
                    {
                        Year = startqueryYear.Time.Year;
                    }
                }
                    
            }
            
            sv_result = sv_result.Where(x => x.Time.Year == Year).ToList();
            totalCount = sv_result.Count();
            // The result is a 31-by-12 grid: one row per day of the month and one column per
            // month, and each cell holds that date's record or null. Dates that don't exist, such
            // as 30 February, stay null.
            List<List<StationDataDto>> response = new List<List<StationDataDto>>() { };
            // 31 ngày
            for (int day = 1; day < 32; day++)
            {
                var rainDay = sv_result.Where(x => x.Time.Day == day);
                List<StationDataDto> rainD = new List<StationDataDto>()
                {
                };
                for (int month = 1; month < 13; month++)
                {
                    // The list is sorted newest first, so FirstOrDefault picks the latest reading
                    // for that day and month.
                    var rainMonth = rainDay.Where(x => x.Time.Month == month).ToList().Select(s => new StationDataDto(s)).FirstOrDefault();
                    rainD.Add(rainMonth);
                }
                response.Add(rainD);
            }

            return new PageResponseDto<StationDataDto>(response, totalCount);
        }

    }
}
