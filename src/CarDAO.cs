using System;

namespace EconomyModel
{
    /// <summary>
    /// Car data of the economy: trunk per car and level, badge to currency factor.
    /// </summary>
    [Serializable]
    public class CarDAO
    {
        public CarTrunk GetTrunkByCar(CarInfo carInfo)
        {
            throw new NotImplementedException("cars, issue 5");
        }

        public CarTrunk GetTrunkByCar(CarInfo carInfo, int level)
        {
            throw new NotImplementedException("cars, issue 5");
        }

        public float GetConversionFactorBadgesSC()
        {
            throw new NotImplementedException("cars, issue 5");
        }
    }
}
