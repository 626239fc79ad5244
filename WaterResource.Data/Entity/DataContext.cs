/*
 * Entities is the Entity Framework database context for the data layer. One instance tracks the
 * rows it loads and saves changes to them through the 94 DbSet properties below, each of which
 * exposes one entity class as a queryable table. The connection comes from a named configuration
 * entry. The model is built once per context type from the entity classes, with OnModelCreating
 * removing DTO types and declaring two composite keys. Later instances reuse that cached model, so
 * an edit to OnModelCreating takes effect only when the application starts again, not per
 * instance.
 */
namespace WaterResource.Data.Entity
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    
    public class Entities : DbContext
    {
        /// <summary>
        /// The "name=" form makes EF look only for a connection string called Entities in the
        /// application config and throw if it is absent, instead of creating a database named after
        /// the context by convention.
        /// </summary>
        public Entities()
            : base("name=Entities")
        {
        }
    
        /// <summary>
        /// EF calls this once, when the model is first built for this context type, and caches the
        /// result, so it does not run again for later instances. The Dto filter compares Namespace
        /// for exact equality, so types in namespaces nested under it, or with no namespace, are
        /// not ignored by it.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model comes from the entity classes; the DTOs that derive from them stay out of it.
            modelBuilder.Ignore(typeof(Entities).Assembly.GetTypes().Where(t => t.Namespace == "WaterResource.Data.Dto"));
            // EF's conventions only discover a single key property named Id or type name plus Id,
            // so this entity needs its key declared. The pair allows each user and role
            // combination once, and the order listed sets the key column order.
            modelBuilder.Entity<AspNetUserRole>().HasKey(x => new { x.UserId, x.RoleId });
            // This key spans provider, provider key and user, so one external login appears at
            // most once per user, and all three key columns must be set before saving.
            modelBuilder.Entity<AspNetUserLogin>().HasKey(x => new { x.LoginProvider, x.ProviderKey, x.UserId });
        }
        /// <summary>
        /// The DbContext constructor assigns each of these sets because each has a public setter,
        /// so a new context never needs to fill them itself. Being virtual, any set can be replaced
        /// by a subclass or a mocking library.
        /// </summary>
        public virtual DbSet<ThongTinDuLieuHoSoTram> ThongTinDuLieuHoSoTrams { get; set; }
        public virtual DbSet<C__MigrationHistory> C__MigrationHistory { get; set; }
        public virtual DbSet<Aquifer> Aquifers { get; set; }
        public virtual DbSet<AspNetRole> AspNetRoles { get; set; }
        public virtual DbSet<AspNetUserClaim> AspNetUserClaims { get; set; }
        public virtual DbSet<AspNetUserLogin> AspNetUserLogins { get; set; }
        public virtual DbSet<AspNetUserRole> AspNetUserRoles { get; set; }
        public virtual DbSet<AspNetUser> AspNetUsers { get; set; }
        public virtual DbSet<BaoCaoBieuMauKTTV> BaoCaoBieuMauKTTVs { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoBa> BaoCaoBieuMauSoBas { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoBay> BaoCaoBieuMauSoBays { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoBon> BaoCaoBieuMauSoBons { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoHai> BaoCaoBieuMauSoHais { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoMot> BaoCaoBieuMauSoMots { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoMuoiBa> BaoCaoBieuMauSoMuoiBas { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoMuoiHai> BaoCaoBieuMauSoMuoiHais { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoNam> BaoCaoBieuMauSoNams { get; set; }
        public virtual DbSet<BaoCaoBieuMauSoTam> BaoCaoBieuMauSoTams { get; set; }
        public virtual DbSet<Basin> Basins { get; set; }
        public virtual DbSet<BDKHDoc> BDKHDocs { get; set; }
        public virtual DbSet<BienDoiKhiHau> BienDoiKhiHaus { get; set; }
        public virtual DbSet<ChuongTrinhKTTV> ChuongTrinhKTTVs { get; set; }
        public virtual DbSet<ClimateChangeStandardsSet> ClimateChangeStandardsSets { get; set; }
        public virtual DbSet<Commune> Communes { get; set; }
        public virtual DbSet<Counter> Counters { get; set; }
        public virtual DbSet<DanhMucAoHo> DanhMucAoHoes { get; set; }
        public virtual DbSet<Dashboard> Dashboards { get; set; }
        public virtual DbSet<Department> Departments { get; set; }
        public virtual DbSet<District> Districts { get; set; }
        public virtual DbSet<DocType> DocTypes { get; set; }
        public virtual DbSet<Document> Documents { get; set; }
        public virtual DbSet<DuBaoKTTV> DuBaoKTTVs { get; set; }
        public virtual DbSet<Ethnic> Ethnics { get; set; }
        public virtual DbSet<Event> Events { get; set; }
        public virtual DbSet<FileAttachment> FileAttachments { get; set; }
        public virtual DbSet<FilePDF> FilePDFs { get; set; }
        public virtual DbSet<Function> Functions { get; set; }
        public virtual DbSet<GreenhouseGas> GreenhouseGas { get; set; }
        public virtual DbSet<Inspection> Inspections { get; set; }
        public virtual DbSet<KTTVDoc> KTTVDocs { get; set; }
        public virtual DbSet<KTTVDocType> KTTVDocTypes { get; set; }
        public virtual DbSet<LicenseFile> LicenseFiles { get; set; }
        public virtual DbSet<LicenseFileSetting> LicenseFileSettings { get; set; }
        public virtual DbSet<LicenseFolder> LicenseFolders { get; set; }
        public virtual DbSet<LicenseInspect> LicenseInspects { get; set; }
        public virtual DbSet<LicensingType> LicensingTypes { get; set; }
        public virtual DbSet<LicensingTypeSetting> LicensingTypeSettings { get; set; }
        public virtual DbSet<Location> Locations { get; set; }
        public virtual DbSet<Monitoring> Monitorings { get; set; }
        public virtual DbSet<NotificationKTTV> NotificationKTTVs { get; set; }
        public virtual DbSet<OzonInformation> OzonInformations { get; set; }
        public virtual DbSet<Permission> Permissions { get; set; }
        public virtual DbSet<Person> People { get; set; }
        public virtual DbSet<Position> Positions { get; set; }
        public virtual DbSet<Province> Provinces { get; set; }
        public virtual DbSet<Religion> Religions { get; set; }
        public virtual DbSet<River> Rivers { get; set; }
        public virtual DbSet<RoleDashboard> RoleDashboards { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<Station> Stations { get; set; }
        public virtual DbSet<StationInfo> StationInfoes { get; set; }
        public virtual DbSet<StationType> StationTypes { get; set; }
        public virtual DbSet<StoragePreData> StoragePreDatas { get; set; }
        public virtual DbSet<SurveyfiguresDischargewater> SurveyfiguresDischargewaters { get; set; }
        public virtual DbSet<SurveyfiguresSurfacewater> SurveyfiguresSurfacewaters { get; set; }
        public virtual DbSet<ThongTinChatLuongNuocDuoiDat> ThongTinChatLuongNuocDuoiDats { get; set; }
        public virtual DbSet<ThongTinChatLuongNuocMat> ThongTinChatLuongNuocMats { get; set; }
        public virtual DbSet<ThongTinDanhGiaTiemNangNuoc> ThongTinDanhGiaTiemNangNuocs { get; set; }
        public virtual DbSet<ThongTinKhaoSatDiaChat> ThongTinKhaoSatDiaChats { get; set; }
        public virtual DbSet<ThongTinSoLuongNuocDuoiDat> ThongTinSoLuongNuocDuoiDats { get; set; }
        public virtual DbSet<ThongTinSoLuongNuocMat> ThongTinSoLuongNuocMats { get; set; }
        public virtual DbSet<TypeOfConstruction> TypeOfConstructions { get; set; }
        public virtual DbSet<UserDashboard> UserDashboards { get; set; }
        public virtual DbSet<UserRole> UserRoles { get; set; }
        public virtual DbSet<ViewSetting> ViewSettings { get; set; }
        public virtual DbSet<WaterResourcePlanning> WaterResourcePlannings { get; set; }
        public virtual DbSet<StationData> StationDatas { get; set; }
        public virtual DbSet<NotificationTNN> NotificationTNNs { get; set; }
        public virtual DbSet<Business> Businesses { get; set; }
        public virtual DbSet<LicenseFee> LicenseFees { get; set; }
        public virtual DbSet<TieuVungTnn> TieuVungTnns { get; set; }
        public virtual DbSet<DataTransmissionAccount> DataTransmissionAccounts { get; set; }
        public virtual DbSet<WaterResourcesData> WaterResourcesDatas { get; set; }
        public virtual DbSet<MiningPurpose> MiningPurposes { get; set; }
        public virtual DbSet<ConstructionDetail> ConstructionDetails { get; set; }
        public virtual DbSet<LoaiTramKTTV> LoaiTramKTTVs { get; set; }
        public virtual DbSet<LicenseKTTV> LicenseKTTVs { get; set; }
        public virtual DbSet<LicenseLicenseFee> LicenseLicenseFees { get; set; }
        public virtual DbSet<SurfacewaterQuality> SurfacewaterQualities { get; set; }
        public virtual DbSet<LicenseKTTVStation> LicenseKTTVStations { get; set; }
        public virtual DbSet<RainData> RainDatas { get; set; }
        public virtual DbSet<License> Licenses { get; set; }
        public virtual DbSet<DanhMucSongNoiTinh> DanhMucSongNoiTinhs { get; set; }
        /// <summary>
        /// A type enters the model by having a set here or by being referenced from a mapped type,
        /// so removing a set does not drop a type another entity still references.
        /// </summary>
        public virtual DbSet<Construction> Constructions { get; set; }
    }
}
