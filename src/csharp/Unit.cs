/*
 * Describes one unit by a linear map from a group's base value, value = base × Slope + Intercept,
 * as UnitGroup.Convert applies it. The parameterless constructor and public read/write properties
 * let XmlSerializer rebuild units from units.xml.
 */
using System;

namespace AutomationToolbar
{
    public class Unit
    {
        private string name;
        private double slope;
        private double intercept;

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

        public double Slope
        {
            get
            {
                return slope;
            }
            set
            {
                // Zero is refused because Convert divides by the source unit's Slope.
                if (value == 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                slope = value;
            }
        }

        public double Intercept
        {
            get
            {
                return intercept;
            }
            set
            {
                intercept = value;
            }
        }

        public Unit()
        {
            name = "Unnamed unit";
            slope = 1;
            intercept = 0;
        }
    }
}
