namespace BuildingModeller {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BuildingModeller.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap _00_eigenes_nutzungsprofil {
            get {
                object obj = ResourceManager.GetObject("00_eigenes_nutzungsprofil", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _01g_einzelb {
            get {
                object obj = ResourceManager.GetObject("01g_einzelb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _02g_gruppenb {
            get {
                object obj = ResourceManager.GetObject("02g_gruppenb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _03g_grossb {
            get {
                object obj = ResourceManager.GetObject("03g_grossb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _04g_sitzung {
            get {
                object obj = ResourceManager.GetObject("04g_sitzung", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _05g_schalter {
            get {
                object obj = ResourceManager.GetObject("05g_schalter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _06g_kaufhaus {
            get {
                object obj = ResourceManager.GetObject("06g_kaufhaus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _07g_handel {
            get {
                object obj = ResourceManager.GetObject("07g_handel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _08g_klassenzi {
            get {
                object obj = ResourceManager.GetObject("08g_klassenzi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _09g_hoersaal {
            get {
                object obj = ResourceManager.GetObject("09g_hoersaal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _10g_bettenzi {
            get {
                object obj = ResourceManager.GetObject("10g_bettenzi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _11g_hotelzi {
            get {
                object obj = ResourceManager.GetObject("11g_hotelzi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _12g_kantine {
            get {
                object obj = ResourceManager.GetObject("12g_kantine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _13g_restaurant {
            get {
                object obj = ResourceManager.GetObject("13g_restaurant", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _14g_kueche {
            get {
                object obj = ResourceManager.GetObject("14g_kueche", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _15g_vorbereitung {
            get {
                object obj = ResourceManager.GetObject("15g_vorbereitung", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _16g_wc {
            get {
                object obj = ResourceManager.GetObject("16g_wc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _17g_aufenthalt {
            get {
                object obj = ResourceManager.GetObject("17g_aufenthalt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _18g_nebenfl {
            get {
                object obj = ResourceManager.GetObject("18g_nebenfl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _19g_verkehrsfl {
            get {
                object obj = ResourceManager.GetObject("19g_verkehrsfl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _20g_lager {
            get {
                object obj = ResourceManager.GetObject("20g_lager", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _21g_rechenzentrum {
            get {
                object obj = ResourceManager.GetObject("21g_rechenzentrum", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _22_1g_halle_grob {
            get {
                object obj = ResourceManager.GetObject("22_1g_halle_grob", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _22_2g_halle_fein {
            get {
                object obj = ResourceManager.GetObject("22_2g_halle_fein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _22g_werkstatt {
            get {
                object obj = ResourceManager.GetObject("22g_werkstatt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _23g_zuschauer {
            get {
                object obj = ResourceManager.GetObject("23g_zuschauer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _24g_foyer {
            get {
                object obj = ResourceManager.GetObject("24g_foyer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _25g_buehne {
            get {
                object obj = ResourceManager.GetObject("25g_buehne", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _26g_messe {
            get {
                object obj = ResourceManager.GetObject("26g_messe", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _27g_ausstellung {
            get {
                object obj = ResourceManager.GetObject("27g_ausstellung", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _28g_lesesaal {
            get {
                object obj = ResourceManager.GetObject("28g_lesesaal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _29g_freihand {
            get {
                object obj = ResourceManager.GetObject("29g_freihand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _30g_magazin {
            get {
                object obj = ResourceManager.GetObject("30g_magazin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _31g_turnhalle {
            get {
                object obj = ResourceManager.GetObject("31g_turnhalle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _32g_parkhaus1 {
            get {
                object obj = ResourceManager.GetObject("32g_parkhaus1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _33g_parkhaus2 {
            get {
                object obj = ResourceManager.GetObject("33g_parkhaus2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _34g_sauna {
            get {
                object obj = ResourceManager.GetObject("34g_sauna", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _35g_fitness {
            get {
                object obj = ResourceManager.GetObject("35g_fitness", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _36g_labor {
            get {
                object obj = ResourceManager.GetObject("36g_labor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _37g_untersuchung {
            get {
                object obj = ResourceManager.GetObject("37g_untersuchung", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _38g_spezialpflege {
            get {
                object obj = ResourceManager.GetObject("38g_spezialpflege", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _39g_flur_pflege {
            get {
                object obj = ResourceManager.GetObject("39g_flur_pflege", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _40g_arztpraxis {
            get {
                object obj = ResourceManager.GetObject("40g_arztpraxis", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _41g_logistik {
            get {
                object obj = ResourceManager.GetObject("41g_logistik", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_erzeuger {
            get {
                object obj = ResourceManager.GetObject("ic_erzeuger", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_erzeuger_k {
            get {
                object obj = ResourceManager.GetObject("ic_erzeuger_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_ezeugereinheit {
            get {
                object obj = ResourceManager.GetObject("ic_ezeugereinheit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_ezeugereinheit_k {
            get {
                object obj = ResourceManager.GetObject("ic_ezeugereinheit_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_primaerkreis {
            get {
                object obj = ResourceManager.GetObject("ic_primaerkreis", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_primaerkreis_k {
            get {
                object obj = ResourceManager.GetObject("ic_primaerkreis_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_rueckkuehlkreis {
            get {
                object obj = ResourceManager.GetObject("ic_rueckkuehlkreis", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_rueckkuehlkreis_k {
            get {
                object obj = ResourceManager.GetObject("ic_rueckkuehlkreis_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_speicher {
            get {
                object obj = ResourceManager.GetObject("ic_speicher", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_speicher_k {
            get {
                object obj = ResourceManager.GetObject("ic_speicher_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_technikkreis {
            get {
                object obj = ResourceManager.GetObject("ic_technikkreis", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_technikkreis_k {
            get {
                object obj = ResourceManager.GetObject("ic_technikkreis_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_verteilkreise {
            get {
                object obj = ResourceManager.GetObject("ic_verteilkreise", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_verteilkreise_k {
            get {
                object obj = ResourceManager.GetObject("ic_verteilkreise_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_zonen {
            get {
                object obj = ResourceManager.GetObject("ic_zonen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ic_zonen_k {
            get {
                object obj = ResourceManager.GetObject("ic_zonen_k", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap k_erz_absorption {
            get {
                object obj = ResourceManager.GetObject("k_erz_absorption", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap k_erz_kompression {
            get {
                object obj = ResourceManager.GetObject("k_erz_kompression", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap nopic {
            get {
                object obj = ResourceManager.GetObject("nopic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pumpe_primaer {
            get {
                object obj = ResourceManager.GetObject("pumpe_primaer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pumpe_rueckkuehl {
            get {
                object obj = ResourceManager.GetObject("pumpe_rueckkuehl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap speicher {
            get {
                object obj = ResourceManager.GetObject("speicher", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tech_kr_heizregister {
            get {
                object obj = ResourceManager.GetObject("tech_kr_heizregister", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tech_kr_kaeltemaschine {
            get {
                object obj = ResourceManager.GetObject("tech_kr_kaeltemaschine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tech_kr_kuehlregister {
            get {
                object obj = ResourceManager.GetObject("tech_kr_kuehlregister", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vert_kr_kaelte2 {
            get {
                object obj = ResourceManager.GetObject("vert_kr_kaelte2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vert_kr_luft_k2 {
            get {
                object obj = ResourceManager.GetObject("vert_kr_luft_k2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vert_kr_luft_w2 {
            get {
                object obj = ResourceManager.GetObject("vert_kr_luft_w2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vert_kr_tww2 {
            get {
                object obj = ResourceManager.GetObject("vert_kr_tww2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vert_kr_waerme2 {
            get {
                object obj = ResourceManager.GetObject("vert_kr_waerme2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w01g_efh {
            get {
                object obj = ResourceManager.GetObject("w01g_efh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w02g_mfh {
            get {
                object obj = ResourceManager.GetObject("w02g_mfh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_biom {
            get {
                object obj = ResourceManager.GetObject("w_erz_biom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_dez_brenn {
            get {
                object obj = ResourceManager.GetObject("w_erz_dez_brenn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_dezent_hallenhzg {
            get {
                object obj = ResourceManager.GetObject("w_erz_dezent_hallenhzg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_eletr {
            get {
                object obj = ResourceManager.GetObject("w_erz_eletr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_fern {
            get {
                object obj = ResourceManager.GetObject("w_erz_fern", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_konv_kessel {
            get {
                object obj = ResourceManager.GetObject("w_erz_konv_kessel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_konv_kessel_kombi {
            get {
                object obj = ResourceManager.GetObject("w_erz_konv_kessel_kombi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_kwk {
            get {
                object obj = ResourceManager.GetObject("w_erz_kwk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_kwk_kombi {
            get {
                object obj = ResourceManager.GetObject("w_erz_kwk_kombi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_solar_kombi {
            get {
                object obj = ResourceManager.GetObject("w_erz_solar_kombi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_tww_direkt {
            get {
                object obj = ResourceManager.GetObject("w_erz_tww_direkt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_tww_durchlauf {
            get {
                object obj = ResourceManager.GetObject("w_erz_tww_durchlauf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_tww_solar {
            get {
                object obj = ResourceManager.GetObject("w_erz_tww_solar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_wp {
            get {
                object obj = ResourceManager.GetObject("w_erz_wp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap w_erz_wp_kombi {
            get {
                object obj = ResourceManager.GetObject("w_erz_wp_kombi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
