/*
 * Contract that, for a given legal condition type, checks whether the latest version is signed,
 * signs it, or fetches it.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface ILegalConditions
    {
        Task<bool> HasSignedLastVersionAsync(ELegalConditionType type);
        Task<bool> SignLastVersionAsync(ELegalConditionType type);
        Task<LegalCondition> GetLastVersionAsync(ELegalConditionType type);
    }
}
