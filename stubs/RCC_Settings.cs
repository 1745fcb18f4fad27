// Stand-in for the car-controller asset's shared settings: one instance holding the two steering
// flags that the level sets and the asset's vehicles read.
public class RCC_Settings
{
	static readonly RCC_Settings instance = new RCC_Settings ();

	public static RCC_Settings Instance {
		get { return instance; }
	}

	public bool useSteeringWheelForSteering, useAccelerometerForSteering;
}
