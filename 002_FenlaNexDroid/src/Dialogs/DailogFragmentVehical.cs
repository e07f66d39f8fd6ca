using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using FenlaNex.Droid.Adapter;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Lists the customer's vehicles (VehicleInfos, set by the caller before Show). Tapping a row
    /// keeps that vehicle in VehicleData, raises adapterEvent with its name and customer id, and
    /// closes the dialog.
    /// </summary>
    public class DailogFragmentVehical : DialogFragment
    {
        //fields
        public static List<VehicleInfo> VehicleInfos;
        public static VehicleInfo VehicleData;
        View _view;
        RecyclerView _recyclerViewVehical;

        //Event
        public event EventHandler<EventArg> adapterEvent;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_vehical, container, false);
            _recyclerViewVehical = _view.FindViewById<RecyclerView>(Resource.Id.recyclerViewDialogVehical);
            _recyclerViewVehical.SetLayoutManager(new LinearLayoutManager(Activity));
            _recyclerViewVehical.SetAdapter(new VehicalAdapter(VehicleInfos, Vehical_Click));
            return _view;
        }

        void Vehical_Click(int position)
        {
            VehicleData = VehicleInfos[position];
            adapterEvent?.Invoke(this, new EventArg { VehicalName = VehicleData.VehicleDetails, CustomerId = VehicleData.CustomerId });
            Dismiss();
        }

        /// <summary>
        /// One row per vehicle, showing its details; a tap reports the row's position.
        /// </summary>
        class VehicalAdapter : RecyclerView.Adapter
        {
            //fields
            readonly List<VehicleInfo> _vehicleInfos;
            readonly Action<int> _clickListener;

            public VehicalAdapter(List<VehicleInfo> vehicleInfos, Action<int> clickListener)
            {
                _vehicleInfos = vehicleInfos;
                _clickListener = clickListener;
            }

            public override int ItemCount => _vehicleInfos.Count;

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.item_setup_detail, parent, false);
                return new ViewHolderDetail(itemView, _clickListener);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                ((ViewHolderDetail)holder).TextviewDetails.Text = _vehicleInfos[position].VehicleDetails;
            }
        }
    }
}
