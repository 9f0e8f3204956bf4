/*
 * Holds a stage's name, its scene object and whether it is unlocked.
 */
using UnityEngine;

public class Stage{
	private static int id = 0; 
	public static int Id{
		get{ return id; } 
		set{ id = value; }
	}
	public string Name{
		get;set;
	}
	public GameObject Object{
		get;set;
	}
	public bool Progress{
		get;set;
	}
	public bool CurrentNewStage{
		get;set;
	}
	public Stage(string name , GameObject obj , bool progress){
		// Id is static, so it counts every Stage ever constructed rather than identifying this
		// one.
		Id ++ ;
		Name = name;
		Object = obj; 
		Progress = progress;
	}
}
