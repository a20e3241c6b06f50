/*
 * Holds one job entry: the character record, its static job row, its parameter values and the
 * battle ability found from the job's first ability ID. The constructor also fills a ten-entry
 * sort key array from that ability's type, and Clone copies every field into a new instance.
 */
using System;
using UnityEngine;

/// @cond
public class JobData : System.ICloneable {
	public musume_t _param;
	public staticdata.job _data;
	public int[] _paramvalue;
	public staticdata.battleability _abilitydata;
	public int _abilitytype;

	public int[] _abilitysortparam = new int[ 10 ];

	public JobData( musume_t param, staticdata.job data, int[] value ) {
		_param = param;
		_data = data;
		_paramvalue = value;
		_abilitytype = 0;
		// If the lookup returns null, _abilitytype stays 0 and is treated as having no ability
		// type.
		_abilitydata =  vhs_DataPool.root.GetAbilityDataFromID( _data.ability[ 0 ] );
		if( null != _abilitydata ){
			_abilitytype = _abilitydata.ability_type;
			_abilitysortparam[ _abilitytype ] = 99;
		}
		
		// The loop sets every slot, replacing the value written above. With type 3, every entry is
		// 3 except index 3, which is 0; with type 0, index 0 is 0 and the rest are 99.
		for( int ii = 0; ii < _abilitysortparam.Length; ii++ ) {
			_abilitysortparam[ ii ] = 99;
			if( 0 != _abilitytype ) {
				_abilitysortparam[ ii ] = _abilitytype;
			}
			if( ii == _abilitytype ) {
				_abilitysortparam[ ii ] = 0;
			}
		}
	}

	public JobData() {}

	/// <summary>
	/// Only references are copied, so the clone and the source share the same arrays and data
	/// objects.
	/// </summary>
	public object Clone() {
		return new JobData() {
			_param           = this._param,
			_data            = this._data,
			_paramvalue      = this._paramvalue,
			_abilitydata     = this._abilitydata,
			_abilitytype     = this._abilitytype,
			_abilitysortparam= this._abilitysortparam,
		};
	}
}
/// @endcond
