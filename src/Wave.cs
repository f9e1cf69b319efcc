using System;
using System.Collections.Generic;
using UnityEngine;

public class Wave{

	public Wave(){}

	/// <summary>
	/// Breadth-first fill from the finish over green tiles; each reached tile gets its step count
	/// and a link to the tile one step nearer.
	/// </summary>
	public static PlayField SetDistanceFromFinish(PlayField pPlayfield, FieldPosition pInitPosition){

		// Reset must come first, since only FRESH tiles are visited and stale distances would
		// survive.
		InitialSetting(pPlayfield.Atoms);		//sets the default values to every atom

		Queue<Atom> queue = new Queue<Atom>();


		/*prepare the first atom*/
		Atom firstAtom = pPlayfield.GetAtom(pInitPosition);
		firstAtom.tile.name = "finish";
		firstAtom.MyState = Atom.State.OPEN;
		firstAtom.DistanceToFinish = 0;
		firstAtom.Previous = null;

		queue.Enqueue(firstAtom);
		/*end prepare the first atom*/

		/*initialise abs directions*/
		AbsDirection[] allAbsDirections = (AbsDirection[]) Enum.GetValues(typeof(AbsDirection));
		int cntOfAbsDirections = allAbsDirections.Length;
		AbsDirection curDir = AbsDirection.NONE;
		/*end initialise abs directions*/

		while(queue.Count != 0){
			Atom head = queue.Peek();

			for(int i=0; i < cntOfAbsDirections; i++){
				curDir = allAbsDirections[i];		//try all directions
				Atom adj = head.Neighbour(curDir);
				// Marking OPEN on enqueue keeps each tile from entering the queue twice, so each
				// distance is the shortest.
				if(adj != null && adj.MyState == Atom.State.FRESH && adj.tile.tag == "green"){
					adj.MyState = Atom.State.OPEN;
					adj.DistanceToFinish = head.DistanceToFinish + 1;
					adj.tile.name = adj.tile.name + " distance to finish " + adj.DistanceToFinish;

					//here we could determine the direction like how to reach someone
					adj.Previous = head;

					queue.Enqueue(adj);
				}
			}
			// The head is dequeued only after its neighbours are handled; Peek keeps it in place
			// meanwhile.
			head.MyState = Atom.State.CLOSED;
			queue.Dequeue();
		}
//playfield.atoms is updated
		return pPlayfield;
	}


	static void InitialSetting(FlatArrayTO2D<Atom> pField){
		for(int i=0; i < pField.CntRows; i++){
			// Columns also use CntRows, which holds only for a square grid.
			for(int j=0; j < pField.CntRows; j++){
				pField[i, j].DistanceToFinish = int.MaxValue;
				pField[i, j].Previous = pField[i, j].Next = null;
				pField[i, j].MyState = Atom.State.FRESH;
			}
		}
	}
}
