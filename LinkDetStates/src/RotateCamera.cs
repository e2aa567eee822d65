/*
 * Keyboard-driven viewer that orbits the camera around the origin and cycles through show-vehicle
 * prefabs. Start lists the .prefab files in a project folder on disk. Update reads the arrow keys
 * to orbit and raise the camera, the minus and equals keys to zoom, and the keypad keys to replace
 * the shown vehicle by loading it through Resources under its file name, or to capture a
 * screenshot.
 */
using System.IO;
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    public GameObject current = null;
    public int index = 0;
    public FileInfo[] cars;

    // Use this for initialization
    void Start()
    {
        // The relative path resolves against the working directory, and the names found here must
        // also exist under Resources at Player/Show.
        DirectoryInfo info = new DirectoryInfo("./Assets/Prefabs/Vehicles/Resources/Player/Show");
        Debug.Log(info.Exists);
        cars = info.GetFiles("*.prefab");
        Debug.Log(cars.Length);
    }

    // Update is called once per frame
    void Update()
    {
        // Orbits at 10 degrees per second, or 100 with left control; the same value sets the
        // vertical and zoom steps of 0.05 or 0.5 per frame.
        float rotSpeed = 10;
        if (Input.GetKey(KeyCode.LeftControl))
        {
            rotSpeed *= 10;
        }
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            transform.RotateAround(Vector3.zero, Vector3.up, Time.deltaTime * rotSpeed);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.RotateAround(Vector3.zero, Vector3.up, -Time.deltaTime * rotSpeed);
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            Vector3 pos = transform.position;
            pos.y += rotSpeed * 0.005f;
            transform.position = pos;
            transform.LookAt(Vector3.zero);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            Vector3 pos = transform.position;
            pos.y -= rotSpeed * 0.005f;
            transform.position = pos;
            transform.LookAt(Vector3.zero);
        }

        if (Input.GetKey(KeyCode.Minus))
        {
            transform.LookAt(Vector3.zero);
            // LookAt before and after the move keeps the camera aimed at the origin.
            transform.Translate(transform.forward.normalized * rotSpeed * 0.005f);
            transform.LookAt(Vector3.zero);
        }
        if (Input.GetKey(KeyCode.Equals))
        {
            transform.LookAt(Vector3.zero);
            transform.Translate(transform.forward.normalized * rotSpeed * -0.005f);
            transform.LookAt(Vector3.zero);
        }

        if(Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            GameObject.Destroy(current);
            // Steps forward with wrap-around, for example 4 of 5 becomes 0; adding Length also
            // keeps the backward step, 0 to 4, from going negative.
            index = (index + 1 + cars.Length) % cars.Length;
            string path = "Player/Show/" +  Path.GetFileNameWithoutExtension(cars[index].Name);
            Debug.Log(path);
            current = GameObject.Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity) as GameObject;
        }

        if(Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            GameObject.Destroy(current);
            index = (index - 1 + cars.Length) % cars.Length;
            string path = "Player/Show/" + Path.GetFileNameWithoutExtension(cars[index].Name);
            Debug.Log(path);
            current = GameObject.Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity) as GameObject;
        }

        if(Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            Application.CaptureScreenshot("E:\\img\\");
        }
    }
}
