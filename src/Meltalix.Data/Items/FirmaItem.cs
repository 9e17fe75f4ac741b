/*
 * Carries a company's NIP, filled from company data at FK login.
 */
namespace Meltalix.Data.Items
{
    public class FirmaItem
    {
        public string NIP { get; set; }
    }
}
