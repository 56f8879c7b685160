using System.Threading.Tasks;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;

namespace RalleLia.ChronosApi.Interfaces
{
    /// <summary>
    /// Interface ILegalConditionsClient service client
    /// </summary>
    public interface ILegalConditionsClient: IBaseApiClient
    {
        /// <summary>
        /// Gets the last legal conditions version of a specific type
        /// </summary>
        /// <param name="type">The ELegalConditionType</param>
        /// <returns>The legal condition</returns>
        Task<LegalCondition> GetLastVersionAsync(ELegalConditionType type);

        /// <summary>
        /// Signs the last version of a legal condition of a specific type
        /// </summary>
        /// <param name="type">The ELegalConditionType</param>
        /// <returns>True if the operation is successful, false if it wasn´t</returns>
        Task<bool> SignLastVersion(ELegalConditionType type);

        /// <summary>
        /// Returns true if the user signed the last version legal condition of a specific type
        /// </summary>
        /// <param name="type">The ELegalConditionType</param>
        /// <returns>True if the user signed it, false if it didn´t</returns>
        Task<bool> HasSignedLastVersion(ELegalConditionType type);
    }
}
