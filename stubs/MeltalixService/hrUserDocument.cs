// Stand-in: klasa danych usługi kadrowej biura (SOAP) - dokument klienta.
namespace Meltalix.Business.MeltalixService
{
    public class hrUserDocument
    {
        public string id { get; set; }
        public string original_name { get; set; }
        public string description { get; set; }
    }
}
