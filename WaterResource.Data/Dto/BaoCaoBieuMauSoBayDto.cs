/*
 * Eight report-row DTOs, each a subclass of the entity of the same name, convert in both
 * directions. The copy constructor reads a loaded entity's properties into the DTO, and the
 * matching To… method writes the same properties into a new entity. Each class lists the same set
 * of properties in both halves: its own columns plus Id, the created and modified user and time,
 * Status and IsDeleted. Any property left out of either list falls back to its default on a round
 * trip, so a property added to an entity has to be added to both. No database access happens here;
 * every value moves by plain property assignment.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    /// <summary>
    /// Because it is a BaoCaoBieuMauSoBay itself, the DTO can be handed to code that expects the
    /// entity, yet it is a separate object from the one it was copied from.
    /// </summary>
    public class BaoCaoBieuMauSoBayDto : BaoCaoBieuMauSoBay
    {
        /// <summary>
        /// Leaves every property at its default, so a caller can set the values itself and then
        /// call ToBaoCaoBieuMauSoBay.
        /// </summary>
        public BaoCaoBieuMauSoBayDto() { }

        public BaoCaoBieuMauSoBayDto(BaoCaoBieuMauSoBay item, bool IsDetail)
        {
            // A null item is not an error. The constructor stops here and the DTO keeps default
            // values, so callers get an empty object rather than an exception.
            if (item == null) return;
            // Each assignment copies the value as it is, with no conversion or checks, so the DTO
            // mirrors the source row including its audit fields and IsDeleted flag.
            Id = item.Id;
            LuuVucSong = item.LuuVucSong;
            VungDieuTra = item.VungDieuTra;
            DienTich = item.DienTich;
            TangChuaNuoc = item.TangChuaNuoc;
            TyLeDieuTra = item.TyLeDieuTra;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Returns a newly built entity rather than this, so the result's runtime type is exactly
        /// BaoCaoBieuMauSoBay and reassigning its properties leaves the DTO unchanged.
        /// </summary>
        public BaoCaoBieuMauSoBay ToBaoCaoBieuMauSoBay()
        {
            BaoCaoBieuMauSoBay item = new BaoCaoBieuMauSoBay
            {
                Id = this.Id,
                LuuVucSong = this.LuuVucSong,
                VungDieuTra = this.VungDieuTra,
                DienTich = this.DienTich,
                TangChuaNuoc = this.TangChuaNuoc,
                TyLeDieuTra = this.TyLeDieuTra,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
    /// <summary>
    /// Same two-way copy as the class above, for BaoCaoBieuMauSoMuoiHai; this DTO declares no
    /// properties of its own.
    /// </summary>
    public class BaoCaoBieuMauSoMuoiHaiDto : BaoCaoBieuMauSoMuoiHai
    {
        public BaoCaoBieuMauSoMuoiHaiDto() { }

        public BaoCaoBieuMauSoMuoiHaiDto(BaoCaoBieuMauSoMuoiHai item, bool IsDetail)
        {
            if (item == null) return;
            // Id is copied along with the data, so ToBaoCaoBieuMauSoMuoiHai later yields an entity
            // with the same key as the source row.
            Id = item.Id;
            Huyen = item.Huyen;
            SoCT = item.SoCT;
            QTuoiNM = item.QTuoiNM;
            QTuoiNDD = item.QTuoiNDD;
            ThuyDienMW = item.ThuyDienMW;
            QMDKNM = item.QMDKNM;
            QMDKNDD = item.QMDKNDD;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Copies the same fourteen properties back into a new BaoCaoBieuMauSoMuoiHai; none of them
        /// is recomputed from the others.
        /// </summary>
        public BaoCaoBieuMauSoMuoiHai ToBaoCaoBieuMauSoMuoiHai()
        {
            BaoCaoBieuMauSoMuoiHai item = new BaoCaoBieuMauSoMuoiHai
            {
                Id = this.Id,
                Huyen = this.Huyen,
                SoCT = this.SoCT,
                QTuoiNM = this.QTuoiNM,
                QTuoiNDD = this.QTuoiNDD,
                ThuyDienMW = this.ThuyDienMW,
                QMDKNM = this.QMDKNM,
                QMDKNDD = this.QMDKNDD,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
    public class BaoCaoBieuMauSoNamDto : BaoCaoBieuMauSoNam
    {
        public BaoCaoBieuMauSoNamDto() { }

        /// <summary>
        /// Copies TenTram, ThoiKyQuanTrac, the twelve monthly values and LuuLuongBQnam; a null item
        /// yields a DTO with default values.
        /// </summary>
        public BaoCaoBieuMauSoNamDto(BaoCaoBieuMauSoNam item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            TenTram = item.TenTram;
            ThoiKyQuanTrac = item.ThoiKyQuanTrac;
            LuuLuongThangI = item.LuuLuongThangI;
            LuuluongthangII = item.LuuluongthangII;
            LuuLuongThangIII = item.LuuLuongThangIII;
            LuuLuongThangIV = item.LuuLuongThangIV;
            LuuLuongThangV = item.LuuLuongThangV;
            LuuLuongThangVI = item.LuuLuongThangVI;
            LuuLuongThangVII = item.LuuLuongThangVII;
            LuuLuongThangVIII = item.LuuLuongThangVIII;
            LuuLuongThangIX = item.LuuLuongThangIX;
            LuuLuongThangX = item.LuuLuongThangX;
            LuuLuongThangXI = item.LuuLuongThangXI;
            LuuLuongThangXII = item.LuuLuongThangXII;
            // LuuLuongBQnam is taken as stored, not recalculated from the twelve monthly values.
            // If the months on a DTO are edited later, it keeps the old figure until the caller
            // sets it too.
            LuuLuongBQnam = item.LuuLuongBQnam;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Mirrors the constructor's list of twenty-two properties one for one, so converting an
        /// entity to a DTO and back gives an entity with the same values in every listed property.
        /// </summary>
        public BaoCaoBieuMauSoNam ToBaoCaoBieuMauSoNam()
        {
            BaoCaoBieuMauSoNam item = new BaoCaoBieuMauSoNam
            {
                Id = this.Id,
                TenTram = this.TenTram,
                ThoiKyQuanTrac = this.ThoiKyQuanTrac,
                LuuLuongThangI = this.LuuLuongThangI,
                LuuluongthangII = this.LuuluongthangII,
                LuuLuongThangIII = this.LuuLuongThangIII,
                LuuLuongThangIV = this.LuuLuongThangIV,
                LuuLuongThangV = this.LuuLuongThangV,
                LuuLuongThangVI = this.LuuLuongThangVI,
                LuuLuongThangVII = this.LuuLuongThangVII,
                LuuLuongThangVIII = this.LuuLuongThangVIII,
                LuuLuongThangIX = this.LuuLuongThangIX,
                LuuLuongThangX = this.LuuLuongThangX,
                LuuLuongThangXI = this.LuuLuongThangXI,
                LuuLuongThangXII = this.LuuLuongThangXII,
                LuuLuongBQnam = this.LuuLuongBQnam,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }

    }
    public class BaoCaoBieuMauSoBonDto : BaoCaoBieuMauSoBon
    {
        public BaoCaoBieuMauSoBonDto() { }

        public BaoCaoBieuMauSoBonDto(BaoCaoBieuMauSoBon item, bool IsDetail)
        {
            // On null the constructor returns before any assignment, so the result is
            // indistinguishable from one built with the parameterless constructor.
            if (item == null) return;
            Id = item.Id;
            LuuVucSong = item.LuuVucSong;
            WNamTB = item.WNamTB;
            WNamKyTruoc = item.WNamKyTruoc;
            WNamBaoCao = item.WNamBaoCao;
            // WNamThayDoi, like WLuThayDoi and WCanThayDoi below, is copied as stored rather than
            // derived from the matching KyTruoc and BaoCao values. Editing either of those on the
            // DTO leaves it as it was.
            WNamThayDoi = item.WNamThayDoi;
            WLuTB = item.WLuTB;
            WLuKyTruoc = item.WLuKyTruoc;
            WLuBaoCao = item.WLuBaoCao;
            WLuThayDoi = item.WLuThayDoi;
            WCanTB = item.WCanTB;
            WCanKyTruoc = item.WCanKyTruoc;
            WCanBaoCao = item.WCanBaoCao;
            WCanThayDoi = item.WCanThayDoi;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Builds a fresh BaoCaoBieuMauSoBon, so the returned entity is a different object from the
        /// DTO.
        /// </summary>
        public BaoCaoBieuMauSoBon ToBaoCaoBieuMauSoBon()
        {
            BaoCaoBieuMauSoBon item = new BaoCaoBieuMauSoBon
            {
                Id = this.Id,
                LuuVucSong = this.LuuVucSong,
                WNamTB = this.WNamTB,
                WNamKyTruoc = this.WNamKyTruoc,
                WNamBaoCao = this.WNamBaoCao,
                WNamThayDoi = this.WNamThayDoi,
                WLuTB = this.WLuTB,
                WLuKyTruoc = this.WLuKyTruoc,
                WLuBaoCao = this.WLuBaoCao,
                WLuThayDoi = this.WLuThayDoi,
                WCanTB = this.WCanTB,
                WCanKyTruoc = this.WCanKyTruoc,
                WCanBaoCao = this.WCanBaoCao,
                WCanThayDoi = this.WCanThayDoi,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
    public class BaoCaoBieuMauSoHaiDto : BaoCaoBieuMauSoHai
    {
        public BaoCaoBieuMauSoHaiDto() { }

        /// <summary>
        /// Copies TenTram, ThoiKyQuanTrac and three groups of KyTruoc, BaoCao and ThayDoi values
        /// for MuaNam, MuaMua and MuaKho.
        /// </summary>
        public BaoCaoBieuMauSoHaiDto(BaoCaoBieuMauSoHai item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            TenTram = item.TenTram;
            ThoiKyQuanTrac = item.ThoiKyQuanTrac;
            MuaNamKyTruoc = item.MuaNamKyTruoc;
            MuaNamBaoCao = item.MuaNamBaoCao;
            // MuaNamThayDoi is copied, not computed; the same holds for MuaMuaThayDoi and
            // MuaKhoThayDoi.
            MuaNamThayDoi = item.MuaNamThayDoi;
            MuaMuaKyTruoc = item.MuaMuaKyTruoc;
            MuaMuaBaoCao = item.MuaMuaBaoCao;
            MuaMuaThayDoi = item.MuaMuaThayDoi;
            MuaKhoKyTruoc = item.MuaKhoKyTruoc;
            MuaKhoBaoCao = item.MuaKhoBaoCao;
            MuaKhoThayDoi = item.MuaKhoThayDoi;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Reads the DTO's current values at call time, so changes made to the DTO after
        /// construction are carried into the new entity.
        /// </summary>
        public BaoCaoBieuMauSoHai ToBaoCaoBieuMauSoHai()
        {
            BaoCaoBieuMauSoHai item = new BaoCaoBieuMauSoHai
            {
                Id = this.Id,
                TenTram = this.TenTram,
                ThoiKyQuanTrac = this.ThoiKyQuanTrac,
                MuaNamKyTruoc = this.MuaNamKyTruoc,
                MuaNamBaoCao = this.MuaNamBaoCao,
                MuaNamThayDoi = this.MuaNamThayDoi,
                MuaMuaKyTruoc = this.MuaMuaKyTruoc,
                MuaMuaBaoCao = this.MuaMuaBaoCao,
                MuaMuaThayDoi = this.MuaMuaThayDoi,
                MuaKhoKyTruoc = this.MuaKhoKyTruoc,
                MuaKhoBaoCao = this.MuaKhoBaoCao,
                MuaKhoThayDoi = this.MuaKhoThayDoi,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
    public class BaoCaoBieuMauSoBaDto : BaoCaoBieuMauSoBa
    {
        public BaoCaoBieuMauSoBaDto() { }

        public BaoCaoBieuMauSoBaDto(BaoCaoBieuMauSoBa item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            LuuVucSong = item.LuuVucSong;
            ThoiKyQuanTrac = item.ThoiKyQuanTrac;
            LuongMuaThangI = item.LuongMuaThangI;
            LuongMuaThangII = item.LuongMuaThangII;
            LuongMuaThangIII = item.LuongMuaThangIII;
            LuongMuaThangIV = item.LuongMuaThangIV;
            LuongMuaThangV = item.LuongMuaThangV;
            LuongMuaThangVI = item.LuongMuaThangVI;
            LuongMuaThangVII = item.LuongMuaThangVII;
            LuongMuaThangVIII = item.LuongMuaThangVIII;
            LuongMuaThangIX = item.LuongMuaThangIX;
            LuongMuaThangX = item.LuongMuaThangX;
            LuongMuaThangXI = item.LuongMuaThangXI;
            LuongMuaThangXII = item.LuongMuaThangXII;
            // LuongMuaNam is carried over as stored and is not computed here from the twelve
            // LuongMuaThang values, so changing a month does not change it.
            LuongMuaNam = item.LuongMuaNam;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// The output holds the twenty-two properties read in by the constructor, in the same
        /// order.
        /// </summary>
        public BaoCaoBieuMauSoBa ToBaoCaoBieuMauSoBa()
        {
            BaoCaoBieuMauSoBa item = new BaoCaoBieuMauSoBa
            {
                Id = this.Id,
                LuuVucSong = this.LuuVucSong,
                ThoiKyQuanTrac = this.ThoiKyQuanTrac,
                LuongMuaThangI = this.LuongMuaThangI,
                LuongMuaThangII = this.LuongMuaThangII,
                LuongMuaThangIII = this.LuongMuaThangIII,
                LuongMuaThangIV = this.LuongMuaThangIV,
                LuongMuaThangV = this.LuongMuaThangV,
                LuongMuaThangVI = this.LuongMuaThangVI,
                LuongMuaThangVII = this.LuongMuaThangVII,
                LuongMuaThangVIII = this.LuongMuaThangVIII,
                LuongMuaThangIX = this.LuongMuaThangIX,
                LuongMuaThangX = this.LuongMuaThangX,
                LuongMuaThangXI = this.LuongMuaThangXI,
                LuongMuaThangXII = this.LuongMuaThangXII,
                LuongMuaNam = this.LuongMuaNam,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
    public class BaoCaoBieuMauSoMotDto : BaoCaoBieuMauSoMot
    {
        public BaoCaoBieuMauSoMotDto() { }

        /// <summary>
        /// Copies LuuVucSong and, for each of TongTram, TramKT, TramTV, TramTNN and TramNDD, a
        /// KyTruoc, BaoCao and ThayDoi value: fifteen values in all besides the audit fields.
        /// </summary>
        public BaoCaoBieuMauSoMotDto(BaoCaoBieuMauSoMot item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            LuuVucSong = item.LuuVucSong;
            // The TongTram values are copied as stored rather than summed from the four station
            // groups below, so changing a group's value on the DTO leaves the totals as they were.
            TongTramKyTruoc = item.TongTramKyTruoc;
            TongTramBaoCao = item.TongTramBaoCao;
            TongTramThayDoi = item.TongTramThayDoi;
            TramKTKyTruoc = item.TramKTKyTruoc;
            TramKTBaoCao = item.TramKTBaoCao;
            TramKTThayDoi = item.TramKTThayDoi;
            TramTVKyTruoc = item.TramTVKyTruoc;
            TramTVBaoCao = item.TramTVBaoCao;
            TramTVThayDoi = item.TramTVThayDoi;
            TramTNNKyTruoc = item.TramTNNKyTruoc;
            TramTNNBaoCao = item.TramTNNBaoCao;
            TramTNNThayDoi = item.TramTNNThayDoi;
            TramNDDKyTruoc = item.TramNDDKyTruoc;
            TramNDDBaoCao = item.TramNDDBaoCao;
            TramNDDThayDoi = item.TramNDDThayDoi;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Writes the DTO's values into a new BaoCaoBieuMauSoMot with no validation, so any value
        /// set on the DTO passes straight through.
        /// </summary>
        public BaoCaoBieuMauSoMot ToBaoCaoBieuMauSoMot()
        {
            BaoCaoBieuMauSoMot item = new BaoCaoBieuMauSoMot
            {
                Id = this.Id,
                LuuVucSong = this.LuuVucSong,
                TongTramKyTruoc = this.TongTramKyTruoc,
                TongTramBaoCao = this.TongTramBaoCao,
                TongTramThayDoi = this.TongTramThayDoi,
                TramKTKyTruoc = this.TramKTKyTruoc,
                TramKTBaoCao = this.TramKTBaoCao,
                TramKTThayDoi = this.TramKTThayDoi,
                TramTVKyTruoc = this.TramTVKyTruoc,
                TramTVBaoCao = this.TramTVBaoCao,
                TramTVThayDoi = this.TramTVThayDoi,
                TramTNNKyTruoc = this.TramTNNKyTruoc,
                TramTNNBaoCao = this.TramTNNBaoCao,
                TramTNNThayDoi = this.TramTNNThayDoi,
                TramNDDKyTruoc = this.TramNDDKyTruoc,
                TramNDDBaoCao = this.TramNDDBaoCao,
                TramNDDThayDoi = this.TramNDDThayDoi,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
    public class BaoCaoBieuMauSoTamDto : BaoCaoBieuMauSoTam
    {
        public BaoCaoBieuMauSoTamDto() { }

        public BaoCaoBieuMauSoTamDto(BaoCaoBieuMauSoTam item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            TangChuaNuoc = item.TangChuaNuoc;
            SoLuongGiengQT = item.SoLuongGiengQT;
            // The Hmax, HTB and Hmin groups each carry KyTruoc, BaoCao and ThayDoi values that are
            // copied independently of one another.
            HmaxKyTruoc = item.HmaxKyTruoc;
            HmaxBaoCao = item.HmaxBaoCao;
            HmaxThayDoi = item.HmaxThayDoi;
            HTBKyTruoc = item.HTBKyTruoc;
            HTBbaocao = item.HTBbaocao;
            HTBThayDoi = item.HTBThayDoi;
            HminKyTruoc = item.HminKyTruoc;
            HminBaoCao = item.HminBaoCao;
            HminThayDoi = item.HminThayDoi;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Completes the round trip: an entity passed to the constructor and converted back here
        /// comes out with the same values in all eighteen listed properties.
        /// </summary>
        public BaoCaoBieuMauSoTam ToBaoCaoBieuMauSoTam()
        {
            BaoCaoBieuMauSoTam item = new BaoCaoBieuMauSoTam
            {
                Id = this.Id,
                TangChuaNuoc = this.TangChuaNuoc,
                SoLuongGiengQT = this.SoLuongGiengQT,
                HmaxKyTruoc = this.HmaxKyTruoc,
                HmaxBaoCao = this.HmaxBaoCao,
                HmaxThayDoi = this.HmaxThayDoi,
                HTBKyTruoc = this.HTBKyTruoc,
                HTBbaocao = this.HTBbaocao,
                HTBThayDoi = this.HTBThayDoi,
                HminKyTruoc = this.HminKyTruoc,
                HminBaoCao = this.HminBaoCao,
                HminThayDoi = this.HminThayDoi,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
