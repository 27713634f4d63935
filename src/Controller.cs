/*
 * Shows only the car chosen earlier. On start it reads the stored car number from player
 * preferences, activates the matching entry of the car array and deactivates the other five.
 */
using UnityEngine;

public class Controller : MonoBehaviour{

	/// <summary>
	/// Cars indexed by the stored car number, so an entry's position in the array is the number
	/// that selects it.
	/// </summary>
	public GameObject[] PlayersCarsArray;



    void Start()
	{
		activeSelectedCar();
	}
	
	void Update(){
	}

    public void activeSelectedCar(){
        
        // Activar el carro que el usuario selecciono (guardado en PlayerPrefs)

        int i = PlayerPrefs.GetInt("CarNumber");


        // A missing CarNumber key reads as 0, so the first car is the default. Every branch
        // touches indices 0 to 5, so the array needs at least six entries.
        if (i == 0)
        {
            PlayersCarsArray[0].SetActive(true);
			PlayersCarsArray[1].SetActive(false);
			PlayersCarsArray[2].SetActive(false);
			PlayersCarsArray[3].SetActive(false);
			PlayersCarsArray[4].SetActive(false);
			PlayersCarsArray[5].SetActive(false);
        }
        else if(i == 1)
        {
            PlayersCarsArray[0].SetActive(false);
			PlayersCarsArray[1].SetActive(true);
			PlayersCarsArray[2].SetActive(false);
			PlayersCarsArray[3].SetActive(false);
			PlayersCarsArray[4].SetActive(false);
			PlayersCarsArray[5].SetActive(false);
		}else if(i == 2){
			PlayersCarsArray[0].SetActive(false);
			PlayersCarsArray[1].SetActive(false);
			PlayersCarsArray[2].SetActive(true);
			PlayersCarsArray[3].SetActive(false);
			PlayersCarsArray[4].SetActive(false);
			PlayersCarsArray[5].SetActive(false);
		}else if(i == 3){
			PlayersCarsArray[0].SetActive(false);
			PlayersCarsArray[1].SetActive(false);
			PlayersCarsArray[2].SetActive(false);
			PlayersCarsArray[3].SetActive(true);
			PlayersCarsArray[4].SetActive(false);
			PlayersCarsArray[5].SetActive(false);
		}else if(i == 4){
			PlayersCarsArray[0].SetActive(false);
			PlayersCarsArray[1].SetActive(false);
			PlayersCarsArray[2].SetActive(false);
			PlayersCarsArray[3].SetActive(false);
			PlayersCarsArray[4].SetActive(true);
			PlayersCarsArray[5].SetActive(false);
		}else if(i == 5){
			PlayersCarsArray[0].SetActive(false);
			PlayersCarsArray[1].SetActive(false);
			PlayersCarsArray[2].SetActive(false);
			PlayersCarsArray[3].SetActive(false);
			PlayersCarsArray[4].SetActive(false);
			PlayersCarsArray[5].SetActive(true);
		}

        
         
        
    }

}
