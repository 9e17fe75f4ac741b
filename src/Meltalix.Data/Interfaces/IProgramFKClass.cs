using Meltalix.Data.Items;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// zalogowany program FK i jego firma
    /// </summary>
    public interface IProgramFKClass
    {
        /// <summary>
        /// Only NIP is carried; it picks the client's data in the HR service.
        /// </summary>
        FirmaItem Firma { get; }
        string USER { get; }
        string PASS { get; }
        /// <summary>
        /// Company name given at login, next to operator USER and PASS.
        /// </summary>
        string LOGIN_FIRM { get; }
    }
}
