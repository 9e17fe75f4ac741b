using Meltalix.Business.MeltalixService;

namespace Meltalix.Business.ExternalApi
{
    /// <summary>
    /// klient usługi kadrowej biura
    /// </summary>
    public class SOAPMeltalix
    {
        private string sessionKey;

        public MeltalixServiceClient Service { get; } = new MeltalixServiceClient();

        /// <summary>
        /// klucz sesji pobierany raz z usługi (login kluczem API)
        /// </summary>
        public string GetSessionKey()
        {
            if (sessionKey == null)
                sessionKey = Service.login(ContextApp.API_KEY);
            return sessionKey;
        }
    }
}
