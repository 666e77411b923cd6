using ParkingGame.Gameplay;
using ParkingGame.Levels;
using System;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class ActionCameraTriggerController : LevelElement
{
    public Vector3[] camPositions;
    public List<GameObject> spawnedCameraPositionObjects;
    public int camerasAmount = 0;
    public bool triggered = false;
    public float[][] disassembledVectors;

    public void Start()
    {
        if (gameObject.name == "Trials_ActionCamInTrigger")
        {
            GetPositionsFromChildren();

            if(disassembledVectors == null)
            {
                disassembledVectors = new float[camerasAmount][];
            }

            if (camPositions == null)
            {
                camPositions = new Vector3[camerasAmount];
            }
        }
        

        ReplaceChildrenWithSavedCamPositions();
    }

    public void OnTriggerEnter(Collider collider)
    {

        if (collider.gameObject.layer == LayerMask.NameToLayer("Vehicle"))
        {
            if (!triggered)
            {
                triggered = true;

                if (ActionCameraController.Instance != null)
                {
                    if (gameObject.name == "Trials_ActionCamInTrigger")
                    {                        

                        if (GameManager.Instance.Vehicle.Velocity > ActionCameraController.Instance.minSpeedForActionCamTrigger)
                        {
                            if (camerasAmount > 0)
                            {
                                int numberOfSpawn = UnityEngine.Random.Range(0, camerasAmount);
                                ActionCameraController.Instance.cam.gameObject.transform.position = camPositions[numberOfSpawn];
                            }
                            ActionCameraController.Instance.ActivateActionCam();
                        }

                    }

                    if (gameObject.name == "Trials_ActionCamOutTrigger")
                    {
                        ActionCameraController.Instance.DisactivateActionCam(false);
                    }
                }
            }
        }
        
    }

    public void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Vehicle"))
        {
            triggered = false;
        }
    }

    override protected void OnDestroy()
    {
        base.OnDestroy();

        ClearSpawnedObjects();
    }

    public void ClearSpawnedObjects()
    {
        for (int i = 0; i < spawnedCameraPositionObjects.Count; i++)
        {
            DestroyImmediate(spawnedCameraPositionObjects[i].gameObject);
        }

        spawnedCameraPositionObjects.Clear();
    }

    override protected void ElementParametersSaving()
    {
        base.ElementParametersSaving();

        if (elementParameters == null)
        {
            elementParameters = new Dictionary<object, object>();
        }

        GetPositionsFromChildren();
        TurnVectorsIntoFloats();
        elementParameters["vectorFloats"] = disassembledVectors;
        elementParameters["cameraAmount"] = camerasAmount;        
    }

    override protected void ElementParametersLoaded()
    {
        base.ElementParametersLoaded();

        if (elementParameters != null)
        {
            disassembledVectors = (float[][])elementParameters["vectorFloats"];
            camerasAmount = (int)elementParameters["cameraAmount"];
            TurnFloatsIntoVectors();

            ReplaceChildrenWithSavedCamPositions();
        }
        
    }


    private void GetPositionsFromChildren()
    {
        Transform[] childTransforms = gameObject.GetComponentsInChildren<Transform>();
        camPositions = new Vector3[childTransforms.Length - 1]; //because childTransforms contains one object that is parent to other child objects   
        camerasAmount = childTransforms.Length - 1;

        for (int i = 1; i < childTransforms.Length; i++)
        {
            camPositions[i - 1] = childTransforms[i].position;
            Debug.Log("Added to save: " + camPositions[i - 1]);
        }
        
    }

    private void TurnVectorsIntoFloats()
    {
        if(disassembledVectors == null || disassembledVectors.Length != camerasAmount)
        {
            disassembledVectors = new float[camerasAmount][];
        }

        if(camPositions == null || camPositions.Length == 0)
        {
            camPositions = new Vector3[camerasAmount];
        }

        for (int i = 0; i < camerasAmount; i++)
        {
            disassembledVectors[i] = new float[3] { camPositions[i].x, camPositions[i].y, camPositions[i].z };
        }
    }

    private void TurnFloatsIntoVectors()
    {
        if (disassembledVectors == null || disassembledVectors.Length == 0)
        {
            disassembledVectors = new float[camerasAmount][];
        }

        if (camPositions == null || camPositions.Length != camerasAmount)
        {
            camPositions = new Vector3[camerasAmount];
        }

        for (int i = 0; i < camerasAmount; i++)
        {
            camPositions[i] = new Vector3(disassembledVectors[i][0], disassembledVectors[i][1], disassembledVectors[i][2]);
        }
    }

    private void ReplaceChildrenWithSavedCamPositions()
    {
        ClearSpawnedObjects();

        Transform[] childTransforms = gameObject.GetComponentsInChildren<Transform>();

        for (int i = 1; i < childTransforms.Length; i++) // Destroy all objects that are not parent
        {
            DestroyImmediate(childTransforms[i].gameObject);
        }

        for (int i = 0; i < camerasAmount; i++)
        {
            GameObject camPosHolder = new GameObject();
            camPosHolder.transform.position = camPositions[i];
            spawnedCameraPositionObjects.Add(camPosHolder);
            camPosHolder.AddComponent<DrawBounds>();
            camPosHolder.GetComponent<DrawBounds>().bounds.size = Vector3.one;
            camPosHolder.GetComponent<DrawBounds>().gizmoColorBase = Color.yellow;
            camPosHolder.transform.parent = this.transform;
            camPosHolder.name = "Camera Position";
        }
    }
}
