using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace AutomationToolbar
{
    public class UnitGroup
    {
        string name;
        
        public List<Unit> units;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// This function converts a given value from the given unit to another unit.
        /// </summary>
        /// <param name="val">Input value to convert.</param>
        /// <param name="fromUnit">Unit of input value.</param>
        /// <param name="toUnit">Unit you would like the value converted into.</param>
        /// <returns>Converted value.</returns>
        public double Convert(double val, int fromUnit, int toUnit)
        {            
            double inBase;
            // Undoes the source unit's line, then applies the target's. Example: from slope 1.8,
            // intercept 32, value 212 gives base 100; to slope 1, intercept 0 then gives 100.
            // Indices out of range throw.
            inBase = (val - units[fromUnit].Intercept) / units[fromUnit].Slope;
            return inBase * units[toUnit].Slope + units[toUnit].Intercept;
        }

        public UnitGroup()
        {
            units = new List<Unit>();
        }
    }

}
