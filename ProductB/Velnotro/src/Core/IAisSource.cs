/*
 * Exposes the current AIS targets as an enumerable for consumers.
 */
using System.Collections.Generic;
using Velnotro.Core.Ais;

namespace Velnotro.Core
{
    public interface IAisSource
    {
        public IEnumerable<AisTarget> Targets { get; }
    }
}
