/// <summary>
/// Aircraft speed states in air and on land, horizontal or vertical alignment for two layouts, and
/// collider kinds for wheels versus body.
/// </summary>
public enum AirPlaneState {
	inAirSpeedUp, inAirSpeedDown,
	onLandSpeedUp, onLandSpeedDown
}

public enum Alignment { Horizontal, Vertical };

public enum AlignmentPMGUI { Horizontal, Vertical };

public enum AirplaneState {
    inAirSpeedUp,                       inAirSpeedDown,
    onLandRespawnSpeedUp,               onLandRespawnSpeedDown
}

public enum ColliderTypes { wheels, airPlane }
