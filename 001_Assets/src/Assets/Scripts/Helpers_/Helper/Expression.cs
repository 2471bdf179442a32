/*
 * Turns an expression id into UI content: id >> 8 selects the EXPRESSION_TEXT_ key and id & 255
 * the sprite name, and setExpression uses expressionID[0] when id is 0.
 */
using UnityEngine;

public class Expression{
	public static readonly int[] expressionID = new int[4] {257,514,771,1028};
	
	public static string getExpressionText(int id){
		return TextManager.GetText("EXPRESSION_TEXT_"+(id >> 8));
	}
	
	public static string getexpressionSprite(int id){
		return "expression_"+(id&255);
	}
	
	public static void setExpression(Transform tran,int id){
		if(id==0){
			id = expressionID[0];
		}
		if(tran!=null){
			tran.Find("Sprite - character").GetComponent<UISprite>().spriteName = getexpressionSprite(id);
			tran.Find("Label").GetComponent<UILabel>().text = getExpressionText(id);
		}
		
	}
}
