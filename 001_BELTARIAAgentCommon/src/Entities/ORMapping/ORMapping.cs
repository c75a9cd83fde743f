/*
 * Declares two parameterless marker attributes with no members, PrimaryKey and NonPersist, whose
 * presence alone carries meaning.
 */
using System;

namespace BELTARIA.Agent.Common.Entities.ORMapping
{
    [Serializable]
    public class PrimaryKeyAttribute : System.Attribute
    {


        public PrimaryKeyAttribute()
        {

        }

    }


    [Serializable]
    public class NonPersistAttribute : System.Attribute
    {

        public NonPersistAttribute()
        {

        }

    }
}
