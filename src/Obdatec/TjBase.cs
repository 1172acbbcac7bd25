/*
 * Declares the analytics calls as virtual no-ops: custom events, valued events, level start,
 * finish and fail, payments and page tracking. A subclass that overrides nothing, such as TjPc,
 * ignores every call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Obdatec
{
	public abstract class TjBase 
	{

		public virtual void init()
		{
		}
		/// <summary>
		/// The three overloads differ by the extra data: none, a label, or key/value attributes.
		/// </summary>
		public  virtual void TJCustomEvent(string eventId ){
			
		}
		public virtual void TJCustomEvent(string eventId, string label){
			
		} 
		public  virtual void TJCustomEvent(string eventId, Dictionary<string,string> attributes){
			
		}
		public  virtual void TJEventValue(string eventId, Dictionary<string,string> attributes, int duration){
			
		}

	    public virtual void StartLevel(string level){
			
		}
		public virtual void FinishLevel(string level, string score){
			
		}
		public virtual void FailLevel(string level, string score){
			
		}
		public virtual void TJPay(double money, double coin, int source){
			
		}
		public virtual void TJPayAndBuy(double money, string item, int number, double price, int source){
			
		}
		public virtual void onPageStart(string sid){
			
		}
		public virtual void onPageEnd(string sid){
			
		}
		
	}
}
