namespace Selbetra {
    using System.Reflection;
    
    /// <summary>
    ///   Uma classe de recurso de tipo de alta rigidez para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente,
    // ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selbetra.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta rigidez.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AuthenticationError {
            get {
                return ResourceManager.GetString("AuthenticationError", resourceCulture);
            }
        }
        
        public static string CardActionTitle {
            get {
                return ResourceManager.GetString("CardActionTitle", resourceCulture);
            }
        }
        
        public static string ChangePasswordSuccessMessage {
            get {
                return ResourceManager.GetString("ChangePasswordSuccessMessage", resourceCulture);
            }
        }
        
        public static string DynamicText1 {
            get {
                return ResourceManager.GetString("DynamicText1", resourceCulture);
            }
        }
        
        public static string DynamicText2 {
            get {
                return ResourceManager.GetString("DynamicText2", resourceCulture);
            }
        }
        
        public static string DynamicText3 {
            get {
                return ResourceManager.GetString("DynamicText3", resourceCulture);
            }
        }
        
        public static string E10BalanceTitle {
            get {
                return ResourceManager.GetString("E10BalanceTitle", resourceCulture);
            }
        }
        
        public static string E10HelpTitle {
            get {
                return ResourceManager.GetString("E10HelpTitle", resourceCulture);
            }
        }
        
        public static string E10NoCreditTitle {
            get {
                return ResourceManager.GetString("E10NoCreditTitle", resourceCulture);
            }
        }
        
        public static string E10PageTitle {
            get {
                return ResourceManager.GetString("E10PageTitle", resourceCulture);
            }
        }
        
        public static string E10UnitTitle {
            get {
                return ResourceManager.GetString("E10UnitTitle", resourceCulture);
            }
        }
        
        public static string E11EmptyTitle {
            get {
                return ResourceManager.GetString("E11EmptyTitle", resourceCulture);
            }
        }
        
        public static string E11PageTitle {
            get {
                return ResourceManager.GetString("E11PageTitle", resourceCulture);
            }
        }
        
        public static string E12NearbyButtonTitle {
            get {
                return ResourceManager.GetString("E12NearbyButtonTitle", resourceCulture);
            }
        }
        
        public static string E15PageTitle {
            get {
                return ResourceManager.GetString("E15PageTitle", resourceCulture);
            }
        }
        
        public static string E15ShareTitle {
            get {
                return ResourceManager.GetString("E15ShareTitle", resourceCulture);
            }
        }
        
        public static string E1CandleSendAuthenticatedRequestsTitle {
            get {
                return ResourceManager.GetString("E1CandleSendAuthenticatedRequestsTitle", resourceCulture);
            }
        }
        
        public static string E1CandlesTitle {
            get {
                return ResourceManager.GetString("E1CandlesTitle", resourceCulture);
            }
        }
        
        public static string E1KnowMoreButton {
            get {
                return ResourceManager.GetString("E1KnowMoreButton", resourceCulture);
            }
        }
        
        public static string E1NearbyTitle {
            get {
                return ResourceManager.GetString("E1NearbyTitle", resourceCulture);
            }
        }
        
        public static string E1SaintsTitle {
            get {
                return ResourceManager.GetString("E1SaintsTitle", resourceCulture);
            }
        }
        
        public static string E2RelatedTitle {
            get {
                return ResourceManager.GetString("E2RelatedTitle", resourceCulture);
            }
        }
        
        public static string E3RelatedTitle {
            get {
                return ResourceManager.GetString("E3RelatedTitle", resourceCulture);
            }
        }
        
        public static string E4ConfirmPlaceholder {
            get {
                return ResourceManager.GetString("E4ConfirmPlaceholder", resourceCulture);
            }
        }
        
        public static string E4CreateButtonTitle {
            get {
                return ResourceManager.GetString("E4CreateButtonTitle", resourceCulture);
            }
        }
        
        public static string E4CreateError1 {
            get {
                return ResourceManager.GetString("E4CreateError1", resourceCulture);
            }
        }
        
        public static string E4CreateError2 {
            get {
                return ResourceManager.GetString("E4CreateError2", resourceCulture);
            }
        }
        
        public static string E4CreateHeading {
            get {
                return ResourceManager.GetString("E4CreateHeading", resourceCulture);
            }
        }
        
        public static string E4EmailNotification {
            get {
                return ResourceManager.GetString("E4EmailNotification", resourceCulture);
            }
        }
        
        public static string E4EmailPlaceholder {
            get {
                return ResourceManager.GetString("E4EmailPlaceholder", resourceCulture);
            }
        }
        
        public static string E4LoginButtonTitle {
            get {
                return ResourceManager.GetString("E4LoginButtonTitle", resourceCulture);
            }
        }
        
        public static string E4LoginHeading {
            get {
                return ResourceManager.GetString("E4LoginHeading", resourceCulture);
            }
        }
        
        public static string E4PageTitle {
            get {
                return ResourceManager.GetString("E4PageTitle", resourceCulture);
            }
        }
        
        public static string E4PasswordPlaceholder {
            get {
                return ResourceManager.GetString("E4PasswordPlaceholder", resourceCulture);
            }
        }
        
        public static string E5PageTitle {
            get {
                return ResourceManager.GetString("E5PageTitle", resourceCulture);
            }
        }
        
        public static string E5RecoverButtonTitle {
            get {
                return ResourceManager.GetString("E5RecoverButtonTitle", resourceCulture);
            }
        }
        
        public static string E5RecoverHeading {
            get {
                return ResourceManager.GetString("E5RecoverHeading", resourceCulture);
            }
        }
        
        public static string E6PageTitle {
            get {
                return ResourceManager.GetString("E6PageTitle", resourceCulture);
            }
        }
        
        public static string E6RecoverHeading {
            get {
                return ResourceManager.GetString("E6RecoverHeading", resourceCulture);
            }
        }
        
        public static string E7AOldPasswordPlaceholder {
            get {
                return ResourceManager.GetString("E7AOldPasswordPlaceholder", resourceCulture);
            }
        }
        
        public static string E7APageTitle {
            get {
                return ResourceManager.GetString("E7APageTitle", resourceCulture);
            }
        }
        
        public static string E7ChangeButtonTitle {
            get {
                return ResourceManager.GetString("E7ChangeButtonTitle", resourceCulture);
            }
        }
        
        public static string E7ChargeButtonTitle {
            get {
                return ResourceManager.GetString("E7ChargeButtonTitle", resourceCulture);
            }
        }
        
        public static string E7LogoutButtonTitle {
            get {
                return ResourceManager.GetString("E7LogoutButtonTitle", resourceCulture);
            }
        }
        
        public static string E7PageTitle {
            get {
                return ResourceManager.GetString("E7PageTitle", resourceCulture);
            }
        }
        
        public static string E8CostTitle {
            get {
                return ResourceManager.GetString("E8CostTitle", resourceCulture);
            }
        }
        
        public static string E8ErrorMessage {
            get {
                return ResourceManager.GetString("E8ErrorMessage", resourceCulture);
            }
        }
        
        public static string E8LightButtonTitle {
            get {
                return ResourceManager.GetString("E8LightButtonTitle", resourceCulture);
            }
        }
        
        public static string E8PageTitle {
            get {
                return ResourceManager.GetString("E8PageTitle", resourceCulture);
            }
        }
        
        public static string E8SelectDateTitle {
            get {
                return ResourceManager.GetString("E8SelectDateTitle", resourceCulture);
            }
        }
        
        public static string E8SelectQuantityTitle {
            get {
                return ResourceManager.GetString("E8SelectQuantityTitle", resourceCulture);
            }
        }
        
        public static string E9SaintTitle {
            get {
                return ResourceManager.GetString("E9SaintTitle", resourceCulture);
            }
        }
        
        public static string FacebookAppShareLink {
            get {
                return ResourceManager.GetString("FacebookAppShareLink", resourceCulture);
            }
        }
        
        public static string FacebookShareLink {
            get {
                return ResourceManager.GetString("FacebookShareLink", resourceCulture);
            }
        }
        
        public static string GenericError {
            get {
                return ResourceManager.GetString("GenericError", resourceCulture);
            }
        }
        
        public static string HelpPageDesc1 {
            get {
                return ResourceManager.GetString("HelpPageDesc1", resourceCulture);
            }
        }
        
        public static string HelpPageDesc3 {
            get {
                return ResourceManager.GetString("HelpPageDesc3", resourceCulture);
            }
        }
        
        public static string HelpPageDesc4 {
            get {
                return ResourceManager.GetString("HelpPageDesc4", resourceCulture);
            }
        }
        
        public static string HelpPageDesc5 {
            get {
                return ResourceManager.GetString("HelpPageDesc5", resourceCulture);
            }
        }
        
        public static string HelpPageTitle {
            get {
                return ResourceManager.GetString("HelpPageTitle", resourceCulture);
            }
        }
        
        public static string HelpPageTitle1 {
            get {
                return ResourceManager.GetString("HelpPageTitle1", resourceCulture);
            }
        }
        
        public static string HelpPageTitle3 {
            get {
                return ResourceManager.GetString("HelpPageTitle3", resourceCulture);
            }
        }
        
        public static string HelpPageTitle4 {
            get {
                return ResourceManager.GetString("HelpPageTitle4", resourceCulture);
            }
        }
        
        public static string HelpPageTitle5 {
            get {
                return ResourceManager.GetString("HelpPageTitle5", resourceCulture);
            }
        }
        
        public static string HistoryTitle {
            get {
                return ResourceManager.GetString("HistoryTitle", resourceCulture);
            }
        }
        
        public static string LocationError {
            get {
                return ResourceManager.GetString("LocationError", resourceCulture);
            }
        }
        
        public static string MainPageSecondText {
            get {
                return ResourceManager.GetString("MainPageSecondText", resourceCulture);
            }
        }
        
        public static string MainPageText {
            get {
                return ResourceManager.GetString("MainPageText", resourceCulture);
            }
        }
        
        public static string OKButtonTitle {
            get {
                return ResourceManager.GetString("OKButtonTitle", resourceCulture);
            }
        }
        
        public static string PrayerTitle {
            get {
                return ResourceManager.GetString("PrayerTitle", resourceCulture);
            }
        }
        
        public static string SearchNoResults {
            get {
                return ResourceManager.GetString("SearchNoResults", resourceCulture);
            }
        }
        
        public static string ToogleChurchSaints {
            get {
                return ResourceManager.GetString("ToogleChurchSaints", resourceCulture);
            }
        }
        
        public static string ToogleChurchSaints2 {
            get {
                return ResourceManager.GetString("ToogleChurchSaints2", resourceCulture);
            }
        }
        
        public static string ToogleMapList {
            get {
                return ResourceManager.GetString("ToogleMapList", resourceCulture);
            }
        }
        
        public static string ToogleMapList2 {
            get {
                return ResourceManager.GetString("ToogleMapList2", resourceCulture);
            }
        }
    }
}
