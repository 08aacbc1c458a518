using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace mellevan.web.shared.resources.Services.Interfaces
{
    /// <summary>
    /// Gives localised texts. The web application that uses this library hands in its
    /// implementation.
    /// </summary>
    public interface ILanguageService
    {
        /// <summary>
        /// The text of a resource key in the given culture.
        /// </summary>
        Task<string> GetResourceByNameAsync(string name, CultureInfo cultureInfo);

        /// <summary>
        /// Each value of the enum T mapped to its text in the given culture.
        /// </summary>
        Task<Dictionary<T, string>> GetResourceTextAsync<T>(CultureInfo cultureInfo);
    }
}
