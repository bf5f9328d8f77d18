/*
 * An example menu that shows a product text field and a button. Pressing the button calls
 * FB.Canvas.Pay for that product with the action purchaseitem and a quantity of 1, leaving the
 * optional arguments null, and passes the outcome to the inherited HandleResult.
 */
using Facebook.Unity;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);
                        if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10f);
        }
        

        private void CallFBPay()
        {
            FB.Canvas.Pay(
                this.payProduct,
                "purchaseitem",
                1,
                null,
                null,
                null,
                null,
                null,
                this.HandleResult);
        }
    }
}
