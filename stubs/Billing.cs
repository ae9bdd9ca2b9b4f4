// Stand-in for the app store's billing service: a purchase answers unpaid and a restore finds
// nothing, unless a test's own call put the product in paidForTest.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        /// <summary>Only a test adds to it: the products that the player has paid for.</summary>
        public static readonly HashSet<string> paidForTest = new HashSet<string>();

        public static void Purchase(string productId, Action<string, bool> onDone)
        {
            bool paid = paidForTest.Contains(productId);
            Debug.Log("Store: purchase " + productId + (paid ? " paid" : " not paid"));
            onDone(productId, paid);
        }

        public static void Restore(Action<List<string>> onDone)
        {
            Debug.Log("Store: restore finds " + paidForTest.Count);
            onDone(paidForTest.ToList());
        }
    }
}
