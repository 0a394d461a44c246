using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ELBENOR.Helpers
{
    public static class EmailHelper
    {
        // Sends the support e-mail, given as the JSON the mail service takes.
        public static async Task<bool> SendSupportEmail(string json)
        {
            using (var client = new HttpClient())
            {
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(Constants.EmailUri, content);
                // The result is true only for a 2xx answer. A failure to connect throws instead of
                // returning false.
                return response.IsSuccessStatusCode;
            }
        }
    }
}
