/*
 * Runs every configured EventDelegate in array order when execute is called.
 */
using UnityEngine;

public class FunctionExecuter : MonoBehaviour {

	public EventDelegate[] functions;

	public void execute(){
		for(int i = 0 ; i < functions.Length ; i++){
			functions[i].Execute();
		}
	}
}
