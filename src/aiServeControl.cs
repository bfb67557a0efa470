using UnityEngine;
public class aiServeControl : MonoBehaviour { public int servePowerSkill, courtSideIndex, serveBoxIndex, serveIndex; public bool isRightHanded, challengeInProcess, preventServe; public GameObject tennisBall;
public void registerPlayer(){} public void registerAI(){} public void assignBall(){} public void setServeStance(){} public void hideDummyBalls(){} public void disableServeMode(){} public void stopServe(){} }
