/*
 * Names two ways to treat a child entity: ignore it, or save its key.
 */
using System;

namespace BELTARIA.Agent.Common.Entities.ORMapping
{
    [Serializable]
    public enum ChildEntityOperation
    {
        Ignore,
        SaveKey
    }
}
