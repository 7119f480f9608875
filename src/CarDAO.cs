using System;

namespace EconomyModel
{
    /// <summary>
    /// Car data of the economy: the cars with their prices, levels and trunks by level, and the
    /// badge to currency factor.
    /// </summary>
    [Serializable]
    public class CarDAO
    {
        public Definition[] cars;
        public float conversionFactorBadgesSC;

        public CarTrunk GetTrunkByCar(CarInfo carInfo)
        {
            return GetTrunkByCar(carInfo, carInfo.carProgress.level);
        }

        public CarTrunk GetTrunkByCar(CarInfo carInfo, int level)
        {
            Definition car = Array.Find(cars, x => x.id == carInfo.ID);
            return car.trunks[Array.FindIndex(car.levels, x => x.level == level)];
        }

        public float GetConversionFactorBadgesSC()
        {
            return conversionFactorBadgesSC;
        }

        /// <summary>
        /// One car: what CarInfo holds, whether it comes unlocked, its levels in ascending order with
        /// the trunk of each, and the names of the colours it comes painted with.
        /// </summary>
        [Serializable]
        public class Definition
        {
            public int id;
            public string name;
            public int IR;
            public bool unlocked;
            public Price[] prices;
            public CarProgress[] levels;
            public CarTrunk[] trunks;
            public string bodyColor;
            public string rimColor;
            public string windowColor;
        }
    }
}
