/*
 * Extension methods that hold the game's numeric rules: editing vehicle velocity, slowing a
 * vehicle over time, wall and enemy hit outcomes, and upgrade cost and attribute value curves.
 * Each velocity change reads Velocity, edits one component and assigns the whole value back. The
 * deceleration helpers go through AccelerateX with a floor of zero, so they never push horizontal
 * speed below zero.
 */
using UnityEngine;
namespace Ixreria.BOD
{
	public static class Formula
	{
		#region Velocity Methods

		public static void SetSpeedX(this DefaultVehicleControl vehicle, float amount)
		{
			var velocity = vehicle.Velocity;
			velocity.x = amount;
			vehicle.Velocity = velocity;
		}
		public static void SetSpeedY(this DefaultVehicleControl vehicle, float amount)
		{
			var velocity = vehicle.Velocity;
			velocity.y = amount;
			vehicle.Velocity = velocity;
		}

		public static void AccelerateX(this DefaultVehicleControl vehicle, float amount, float minClamp = 0f, float maxClamp = float.MaxValue)
		{
			var velocity = vehicle.Velocity;
			velocity.x = Mathf.Clamp(velocity.x + amount, minClamp, maxClamp);
			vehicle.Velocity = velocity;
		}
		public static void AccelerateY(this DefaultVehicleControl vehicle, float amount, float minClamp = float.MinValue, float maxClamp = float.MaxValue)
		{
			var velocity = vehicle.Velocity;
			velocity.y = Mathf.Clamp(velocity.y + amount, minClamp, maxClamp);
			vehicle.Velocity = velocity;
		}

		#endregion

		#region Move Mods

		public static void UpdateTerminalDeaccel(this DefaultVehicleControl vehicle, float deltaTime)
		{
			// Only speed above maxSpeed is bled off, in proportion to the excess: maxSpeed 10,
			// speed 14, slow factor 0.5 and deltaTime 0.1 remove 0.2 in one call.
			var deaccel = Mathf.Max(vehicle.Velocity.x - vehicle.maxSpeed, 0) * vehicle.maxSpeedSlowFactor * deltaTime;
			vehicle.AccelerateX(-deaccel, 0, float.MaxValue);
		}


		public static void UpdateGroundDeaccel(this DefaultVehicleControl vehicle, float deltaTime)
		{
			// Slope or flat drag minus the vehicle's resistance, floored at zero so resistance
			// cannot speed the vehicle up; slope factor 3 with resistance 1 removes 2 per second.
			var deaccel = Mathf.Max((vehicle.isOnSlope ? vehicle.slopeSlowFactor : vehicle.flatSlowFactor) - vehicle.entitySlowResistance, 0f);
			vehicle.AccelerateX(-deaccel * deltaTime, 0, float.MaxValue);
		}

		#endregion


		#region Wall Hit Calculation

		public static bool IsPassable(this DefaultVehicleControl vehicle, Wall wall)
		{
			// Passing needs horizontal speed strictly above the reduced wall strength plus the
			// wall's minimum strength.
			return vehicle.Velocity.x > vehicle.GetFinalWallStrength(wall) + wall.minWallStrength;
		}
		public static float GetFinalWallStrength(this DefaultVehicleControl vehicle, Wall wall)
		{
			return Mathf.Max(wall.wallStrength - vehicle.wallSlowResistance, 0f);
		}
		public static float CalculateSlowSpeedByWall(this DefaultVehicleControl vehicle, Wall wall)
		{
			// Speed after a wall hit never drops below the wall's minimum strength.
			return Mathf.Max(vehicle.Velocity.x - vehicle.GetFinalWallStrength(wall), wall.minWallStrength);
		}
		#endregion

		#region Enemy Hit Calculation

		public static float CalculateSlowSpeedByEnemy(this DefaultVehicleControl vehicle, float slowAmount)
		{
			var finalSlowAmount = Mathf.Max(slowAmount - vehicle.entitySlowResistance, 0f);
			// The result is held between deadSpeedX and the current speed, so an enemy hit does
			// not raise speed through this clamp.
			return Mathf.Clamp(vehicle.Velocity.x - finalSlowAmount, vehicle.deadSpeedX, vehicle.Velocity.x);
		}

		#endregion

		#region Upgrade

		public static float Cost(this UpgradeData upgrade)
		{
			return RoundUpgradeCost(GetBaseCost(upgrade));
		}

		private static float GetBaseCost(UpgradeData upgrade)
		{
			var level = upgrade.level.Value;
			var config = upgrade.config;
			// Price grows by baseGrowth per level, and growthDecay is raised to level*(level-1)/2,
			// so each further level multiplies in one more factor of the decay; level 0 gives
			// basePrice.
			return config.basePrice * Mathf.Pow(config.baseGrowth, level) * Mathf.Pow(config.growthDecay, level * (level - 1f) * 0.5f); ;
		}

		private static float RoundUpgradeCost(float cost)
		{
			var digit = Mathf.FloorToInt(Mathf.Log10(cost));
			float amount = 0f;
			if (digit < 6)
			{
				// Keeps precision by magnitude: 12345 has digit 4, so amount is 4-1-1=2 and it
				// rounds to 12300; 45.67 has digit 1, amount -1, giving 45.7; from digit 6 up one
				// fewer digit is kept.
				amount = digit - digit % 3 - 1;
			}
			else
			{
				amount = digit - digit % 3 - 2;
			}
			return Mathf.Round(cost / Mathf.Pow(10, amount)) * Mathf.Pow(10, amount);
		}

		public static float Value(this AttributeData attr)
		{
			var level = attr.level;
			float val = 0f;
			// Growth 1 uses the linear sum because the geometric formula would divide by zero;
			// otherwise the result is baseValue times the sum of baseGrowth^k for k from 0 to
			// level-1, so base 10, growth 2, level 3 gives 70.
			if (attr.baseGrowth == 1)
			{
				val = attr.baseValue * level;
			}
			else
			{
				val = attr.baseValue * (1 - Mathf.Pow(attr.baseGrowth, level)) / (1 - attr.baseGrowth); ;
			}
			return val;
		}

		#endregion
	}
}
