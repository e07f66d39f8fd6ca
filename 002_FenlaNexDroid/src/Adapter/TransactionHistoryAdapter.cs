/*
 * Shows each AccountStatement as one concatenated line of text, using the shared item_setup_detail
 * layout through ViewHolderDetail. AccountStatements is a public settable property, and ItemCount
 * and OnBindViewHolder read it on every call, so a caller can swap the list and then notify
 * RecyclerView.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;

namespace FenlaNex.Droid.Adapter
{
    /// <summary>
    /// Lists account statement lines, one text row each: date, description, charge, credit and
    /// the balance after the line. Rows do not react to taps.
    /// </summary>
    public class TransactionHistoryAdapter : RecyclerView.Adapter
    {
        //fields
        public List<AccountStatement> AccountStatements { get; set; }

        public TransactionHistoryAdapter(List<AccountStatement> accountStatements)
        {
            AccountStatements = accountStatements;
        }

        public override int ItemCount => AccountStatements.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.item_setup_detail, parent, false);
            // A do-nothing callback is passed, so taps on these rows have no effect.
            return new ViewHolderDetail(itemView, position => { });
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolderDetail viewHolder = (ViewHolderDetail)holder;
            AccountStatement statement = AccountStatements[position];
            // Example: Charge 12.5 becomes "12.50" and a balance of -5 becomes "$-5.00". The
            // custom "0.00" format always gives two decimals and uses the current culture's
            // decimal separator.
            viewHolder.TextviewDetails.Text = statement.StatementDate.ToString(AppConstant.DATEFORMAT_MMDDYYYY) + "  " + statement.StatementDescription
                + "  Charge $" + statement.Charge.ToString("0.00") + "  Credit $" + statement.Credit.ToString("0.00")
                + "  Balance $" + statement.AmountBalance.ToString("0.00");
        }
    }
}
