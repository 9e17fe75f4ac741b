// Stand-in: klasa danych usługi kadrowej biura (SOAP) - nieobecność pracownika.
namespace Meltalix.Business.MeltalixService
{
    public class absenceItem
    {
        public string start { get; set; }
        public string stop { get; set; }
        public string type { get; set; }
    }
}
