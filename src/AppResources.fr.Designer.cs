namespace Selbetra {
    using System.Reflection;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources_fr {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_fr() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selbetra.AppResources.fr", typeof(AppResources_fr).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AuthenticationError {
            get {
                return ResourceManager.GetString("AuthenticationError", resourceCulture);
            }
        }
        
        internal static string CardActionTitle {
            get {
                return ResourceManager.GetString("CardActionTitle", resourceCulture);
            }
        }
        
        internal static string ChangePasswordSuccessMessage {
            get {
                return ResourceManager.GetString("ChangePasswordSuccessMessage", resourceCulture);
            }
        }

        internal static string DynamicText1 {
            get {
                return ResourceManager.GetString("DynamicText1", resourceCulture);
            }
        }
        
        internal static string DynamicText2 {
            get {
                return ResourceManager.GetString("DynamicText2", resourceCulture);
            }
        }
        
        internal static string DynamicText3 {
            get {
                return ResourceManager.GetString("DynamicText3", resourceCulture);
            }
        }
        
        internal static string E10BalanceTitle {
            get {
                return ResourceManager.GetString("E10BalanceTitle", resourceCulture);
            }
        }
        
        internal static string E10HelpTitle {
            get {
                return ResourceManager.GetString("E10HelpTitle", resourceCulture);
            }
        }
        
        internal static string E10NoCreditTitle {
            get {
                return ResourceManager.GetString("E10NoCreditTitle", resourceCulture);
            }
        }
        
        internal static string E10PageTitle {
            get {
                return ResourceManager.GetString("E10PageTitle", resourceCulture);
            }
        }
        
        internal static string E10UnitTitle {
            get {
                return ResourceManager.GetString("E10UnitTitle", resourceCulture);
            }
        }
        
        internal static string E11EmptyTitle {
            get {
                return ResourceManager.GetString("E11EmptyTitle", resourceCulture);
            }
        }
        
        internal static string E11PageTitle {
            get {
                return ResourceManager.GetString("E11PageTitle", resourceCulture);
            }
        }
        
        internal static string E12NearbyButtonTitle {
            get {
                return ResourceManager.GetString("E12NearbyButtonTitle", resourceCulture);
            }
        }
        
        internal static string E15PageTitle {
            get {
                return ResourceManager.GetString("E15PageTitle", resourceCulture);
            }
        }
        
        internal static string E15ShareTitle {
            get {
                return ResourceManager.GetString("E15ShareTitle", resourceCulture);
            }
        }
        
        internal static string E1CandleSendAuthenticatedRequestsTitle {
            get {
                return ResourceManager.GetString("E1CandleSendAuthenticatedRequestsTitle", resourceCulture);
            }
        }
        
        internal static string E1CandlesTitle {
            get {
                return ResourceManager.GetString("E1CandlesTitle", resourceCulture);
            }
        }
        
        internal static string E1KnowMoreButton {
            get {
                return ResourceManager.GetString("E1KnowMoreButton", resourceCulture);
            }
        }
        
        internal static string E1NearbyTitle {
            get {
                return ResourceManager.GetString("E1NearbyTitle", resourceCulture);
            }
        }
        
        internal static string E1SaintsTitle {
            get {
                return ResourceManager.GetString("E1SaintsTitle", resourceCulture);
            }
        }
        
        internal static string E2RelatedTitle {
            get {
                return ResourceManager.GetString("E2RelatedTitle", resourceCulture);
            }
        }
        
        internal static string E3RelatedTitle {
            get {
                return ResourceManager.GetString("E3RelatedTitle", resourceCulture);
            }
        }
        
        internal static string E4ConfirmPlaceholder {
            get {
                return ResourceManager.GetString("E4ConfirmPlaceholder", resourceCulture);
            }
        }
        
        internal static string E4CreateButtonTitle {
            get {
                return ResourceManager.GetString("E4CreateButtonTitle", resourceCulture);
            }
        }
        
        internal static string E4CreateError1 {
            get {
                return ResourceManager.GetString("E4CreateError1", resourceCulture);
            }
        }
        
        internal static string E4CreateError2 {
            get {
                return ResourceManager.GetString("E4CreateError2", resourceCulture);
            }
        }
        
        internal static string E4CreateHeading {
            get {
                return ResourceManager.GetString("E4CreateHeading", resourceCulture);
            }
        }
        
        internal static string E4EmailNotification {
            get {
                return ResourceManager.GetString("E4EmailNotification", resourceCulture);
            }
        }
        
        internal static string E4EmailPlaceholder {
            get {
                return ResourceManager.GetString("E4EmailPlaceholder", resourceCulture);
            }
        }
        
        internal static string E4LoginButtonTitle {
            get {
                return ResourceManager.GetString("E4LoginButtonTitle", resourceCulture);
            }
        }
        
        internal static string E4LoginHeading {
            get {
                return ResourceManager.GetString("E4LoginHeading", resourceCulture);
            }
        }
        
        internal static string E4PageTitle {
            get {
                return ResourceManager.GetString("E4PageTitle", resourceCulture);
            }
        }
        
        internal static string E4PasswordPlaceholder {
            get {
                return ResourceManager.GetString("E4PasswordPlaceholder", resourceCulture);
            }
        }
        
        internal static string E5PageTitle {
            get {
                return ResourceManager.GetString("E5PageTitle", resourceCulture);
            }
        }
        
        internal static string E5RecoverButtonTitle {
            get {
                return ResourceManager.GetString("E5RecoverButtonTitle", resourceCulture);
            }
        }
        
        internal static string E5RecoverHeading {
            get {
                return ResourceManager.GetString("E5RecoverHeading", resourceCulture);
            }
        }
        
        internal static string E6PageTitle {
            get {
                return ResourceManager.GetString("E6PageTitle", resourceCulture);
            }
        }
        
        internal static string E6RecoverHeading {
            get {
                return ResourceManager.GetString("E6RecoverHeading", resourceCulture);
            }
        }
        
        internal static string E7AOldPasswordPlaceholder {
            get {
                return ResourceManager.GetString("E7AOldPasswordPlaceholder", resourceCulture);
            }
        }
        
        internal static string E7APageTitle {
            get {
                return ResourceManager.GetString("E7APageTitle", resourceCulture);
            }
        }
        
        internal static string E7ChangeButtonTitle {
            get {
                return ResourceManager.GetString("E7ChangeButtonTitle", resourceCulture);
            }
        }
        
        internal static string E7ChargeButtonTitle {
            get {
                return ResourceManager.GetString("E7ChargeButtonTitle", resourceCulture);
            }
        }
        
        internal static string E7LogoutButtonTitle {
            get {
                return ResourceManager.GetString("E7LogoutButtonTitle", resourceCulture);
            }
        }
        
        internal static string E7PageTitle {
            get {
                return ResourceManager.GetString("E7PageTitle", resourceCulture);
            }
        }
        
        internal static string E8CostTitle {
            get {
                return ResourceManager.GetString("E8CostTitle", resourceCulture);
            }
        }
        
        internal static string E8ErrorMessage {
            get {
                return ResourceManager.GetString("E8ErrorMessage", resourceCulture);
            }
        }
        
        internal static string E8LightButtonTitle {
            get {
                return ResourceManager.GetString("E8LightButtonTitle", resourceCulture);
            }
        }
        
        internal static string E8PageTitle {
            get {
                return ResourceManager.GetString("E8PageTitle", resourceCulture);
            }
        }
        
        internal static string E8SelectDateTitle {
            get {
                return ResourceManager.GetString("E8SelectDateTitle", resourceCulture);
            }
        }
        
        internal static string E8SelectQuantityTitle {
            get {
                return ResourceManager.GetString("E8SelectQuantityTitle", resourceCulture);
            }
        }
        
        internal static string E9SaintTitle {
            get {
                return ResourceManager.GetString("E9SaintTitle", resourceCulture);
            }
        }
        
        internal static string FacebookAppShareLink {
            get {
                return ResourceManager.GetString("FacebookAppShareLink", resourceCulture);
            }
        }
        
        internal static string FacebookShareLink {
            get {
                return ResourceManager.GetString("FacebookShareLink", resourceCulture);
            }
        }
        
        internal static string GenericError {
            get {
                return ResourceManager.GetString("GenericError", resourceCulture);
            }
        }
        
        internal static string HelpPageDesc1 {
            get {
                return ResourceManager.GetString("HelpPageDesc1", resourceCulture);
            }
        }
        
        internal static string HelpPageDesc3 {
            get {
                return ResourceManager.GetString("HelpPageDesc3", resourceCulture);
            }
        }
        
        internal static string HelpPageDesc4 {
            get {
                return ResourceManager.GetString("HelpPageDesc4", resourceCulture);
            }
        }

        internal static string HelpPageDesc5 {
            get {
                return ResourceManager.GetString("HelpPageDesc5", resourceCulture);
            }
        }
        
        internal static string HelpPageTitle {
            get {
                return ResourceManager.GetString("HelpPageTitle", resourceCulture);
            }
        }

        internal static string HelpPageTitle1 {
            get {
                return ResourceManager.GetString("HelpPageTitle1", resourceCulture);
            }
        }
        
        internal static string HelpPageTitle3 {
            get {
                return ResourceManager.GetString("HelpPageTitle3", resourceCulture);
            }
        }
        
        internal static string HelpPageTitle4 {
            get {
                return ResourceManager.GetString("HelpPageTitle4", resourceCulture);
            }
        }
        
        internal static string HelpPageTitle5 {
            get {
                return ResourceManager.GetString("HelpPageTitle5", resourceCulture);
            }
        }
        
        internal static string HistoryTitle {
            get {
                return ResourceManager.GetString("HistoryTitle", resourceCulture);
            }
        }

        internal static string LocationError {
            get {
                return ResourceManager.GetString("LocationError", resourceCulture);
            }
        }
        
        internal static string MainPageSecondText {
            get {
                return ResourceManager.GetString("MainPageSecondText", resourceCulture);
            }
        }
        
        internal static string MainPageText {
            get {
                return ResourceManager.GetString("MainPageText", resourceCulture);
            }
        }
        
        internal static string OKButtonTitle {
            get {
                return ResourceManager.GetString("OKButtonTitle", resourceCulture);
            }
        }
        
        internal static string PrayerTitle {
            get {
                return ResourceManager.GetString("PrayerTitle", resourceCulture);
            }
        }

        internal static string SearchNoResults {
            get {
                return ResourceManager.GetString("SearchNoResults", resourceCulture);
            }
        }

        internal static string ToogleChurchSaints {
            get {
                return ResourceManager.GetString("ToogleChurchSaints", resourceCulture);
            }
        }
        
        internal static string ToogleChurchSaints2 {
            get {
                return ResourceManager.GetString("ToogleChurchSaints2", resourceCulture);
            }
        }
        
        internal static string ToogleMapList {
            get {
                return ResourceManager.GetString("ToogleMapList", resourceCulture);
            }
        }
        
        internal static string ToogleMapList2 {
            get {
                return ResourceManager.GetString("ToogleMapList2", resourceCulture);
            }
        }
    }
}
