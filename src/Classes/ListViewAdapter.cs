/*
 * Binds a list of shots to rows of the shot_row layout. The texts delegate turns each item into
 * three strings, which go into the number, score and time views in that order. Each subclass
 * supplies that delegate for its shot type, taking Id, FinTT0 and Date. The items list is kept by
 * reference, not copied, so Count and the indexer follow any later change the caller makes to that
 * list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace ElectroTarget
{
    // A shot list: row n is the shot with Id n + 1, showing its number, score and time.
    public class ListViewAdapter<T> : BaseAdapter<T>
    {
        private readonly Activity context;
        private readonly List<T> items;
        private readonly Func<T, string[]> texts;

        protected ListViewAdapter(Activity context, List<T> items, Func<T, string[]> texts)
        {
            this.context = context;
            this.items = items;
            this.texts = texts;
        }

        public override T this[int position] => items[position];

        public override int Count => items.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView is reused as it is, so all three fields must be set on every
            // call, or a reused row would keep an earlier shot's text.
            var row = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.shot_row, null);
            // The delegate must return at least three strings, or the indexing below throws.
            string[] text = texts(this[position]);
            row.FindViewById<TextView>(Resource.Id.rowId).Text = text[0];
            row.FindViewById<TextView>(Resource.Id.rowScore).Text = text[1];
            row.FindViewById<TextView>(Resource.Id.rowTime).Text = text[2];
            return row;
        }
    }

    // The rifle screens' shots.
    public class ListViewAdapter : ListViewAdapter<Zaldator>
    {
        public ListViewAdapter(Activity context, List<Zaldator> items)
            : base(context, items, shot => new[] { shot.Id.ToString(), shot.FinTT0.ToString(), shot.Date }) { }
    }

    // The pistol screens' shots.
    public class ListViewAdapter1 : ListViewAdapter<Dortavan>
    {
        public ListViewAdapter1(Activity context, List<Dortavan> items)
            : base(context, items, shot => new[] { shot.Id.ToString(), shot.FinTT0.ToString(), shot.Date }) { }
    }
}
