/*
 * Base operator that gives subclasses a ValneVikFacade and a ValneVikLogic, and keeps the null
 * defaults it inherits. ConvertFrom reads the saved entities of type T from the facade and returns
 * them as a list of the common base type. It returns null when the facade returns null.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace BBTCore
{
    public class ValneVikDomainOperatorCommon : ValneVikDomainOperatorNull
    {
        /// <summary>
        /// Set only by the constructor, so subclasses share the facade and logic passed in at
        /// construction.
        /// </summary>
        protected ValneVikFacade Facade { get; private set; }
        protected ValneVikLogic Logic { get; private set; }
            
        public ValneVikDomainOperatorCommon(ValneVikFacade facade, ValneVikLogic logic)
        {
            Facade = facade;
            Logic = logic;
        }

        /// <summary>
        /// A null result from the facade is passed on as null rather than as an empty list, so
        /// callers must check for it.
        /// </summary>
        protected List<ValneVikTwoWayData> ConvertFrom<T>(Type type) where T : ValneVikTwoWayData
        {
            List<T> source = Facade.GetSaveDataEntities<T>(type);

            if(source == null)
            {
                return null;
            }

            List<ValneVikTwoWayData> convertedList = new List<ValneVikTwoWayData>();
            // Cast only reinterprets each element, since T derives from ValneVikTwoWayData and the
            // cast cannot fail.
            convertedList = source.Cast<ValneVikTwoWayData>().ToList();

            return convertedList;
        }
    }
}
