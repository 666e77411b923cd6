/*
 * Looks up the scene's CarSportMode on every press and switches its mode if one exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class SportCommand : ButtonCommand
{
    protected override void HandlePressed( Button button )
    {
        CarSportMode sportMode = FindObjectOfType<CarSportMode>( );
        
        if(sportMode != null) sportMode.ChangeMode();
    }
}
