// Stand-in: klasa danych usługi kadrowej biura (SOAP) - czas pracy umowy zlecenie w miesiącu.
namespace Meltalix.Business.MeltalixService
{
    public class parttimeTimeItem
    {
        public string hours { get; set; }
        public string minutes { get; set; }
        public string month { get; set; }
        public string year { get; set; }
    }
}
