/*
 * Contract for saving, reading, checking for and deleting a stored user name and password.
 */
namespace StoreCredentials
{
    public interface ICredentialsService
    {
        string UserName { get; }
        string Password { get; }

        void SaveCredentials(string userName, string password);
        void DeleteCredentials();
        bool DoCredentialsExist();
    }
}
