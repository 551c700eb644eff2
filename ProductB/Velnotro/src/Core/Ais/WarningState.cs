/*
 * Three warning levels, declared in order Safe, Caution, Critical.
 */
using System.Net.Http;

namespace Velnotro.Core.Ais
{
    public enum WarningState
    {
        Safe,
        Caution,
        Critical
    };
}
