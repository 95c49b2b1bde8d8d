/*
 * Holds one entity's movement state as fixed-point integers scaled by 10000, keeping a client copy
 * (_x, _y, _v, _dir) and a server copy (_sx, _sy, _sv, _sdir). InitPos sets both copies.
 * Forecast_Move advances the client position from the server copy along the server heading,
 * clamped to the 0–1000 area. Syn_Move walks the client copy toward the server copy and pushes it
 * to the scene, and RefreshEntity reloads the client copy from the local role.
 */
using System;

public class SynEntity
{
	//屏幕最小值 x=0,y=0 统一转换为最小刻度0
	public const Int16 Screen_X_Min = 0;
	public const Int16 Screen_X_Max = 1000;
	public const Int16 Screen_Y_Min = 0;
	public const Int16 Screen_Y_Max = 1000;

	public const double _temp = Math.PI / 180.0;
	/// <summary>
	/// Fixed-point scale: a stored 123456 means 12.3456 world units, and narrow_ForFloat converts
	/// back.
	/// </summary>
	public const int enlarge_ForFloat = 10000;

	public const float narrow_ForFloat = 0.0001f;//1.0f / 10000.0f

	/// <summary>
	/// 客户端基础坐标
	/// </summary>
	public int _x;
	public int _y;
	public byte _v;
	public Int16 _dir;//0~359
	
	/// <summary>
	/// 服务端坐标（用于同步基础坐标）
	/// </summary>
	public int _sx;
	public int _sy;

	public byte _sv;
	public Int16 _sdir;
	
	public int _UserId;
	public DateTime _refreshTime;
    
	public SynEntity()
	{
		_x = _sx = 0;
		_y = _sy = 0;
		_v = _sv = (byte)0;
		_UserId = 0;
	}

	/// <summary>
	/// Inits the position.
	/// </summary>
	/// <param name="x">客户端坐标 x</param>
	/// <param name="y">客户端坐标 y</param>
	/// <param name="v">速度</param>
	/// <param name="dir">朝向</param>
	public void InitPos(int x, int y, byte v, Int16 dir = 0)
	{
		_x = x;
		_y = y;
		_v = v;
		_dir = dir;

		_sx = _x;
		_sy = _y;
		_sv = _v;
		_sdir = _dir;
	}

	/// <summary>
	/// 推算移动 (1帧移动)
	/// step: 步长
    /// 利用服务端发来的坐标数据进行推算。
	/// </summary>
	public void Forecast_Move(int step)
	{
		if(_sv == 0)
		{
			_x = _sx;
			_y = _sy;
			return;
		}
		_v = _sv;
		sbyte ab = 1;
		if(step<0) { step =- step; ab = -1; }
		
		// Normalizes the heading into 0–359 before indexing the lookup tables; for example, -30
		// becomes 330 and 725 becomes 5.
		if(_sdir >= 360)
		{
			_sdir = (Int16)(_sdir % 360);
		}
		else if(_sdir<0)
		{
			_sdir = (Int16)(_sdir % 360);
			if(_sdir < 0)
			{
				_sdir = (Int16)(360 + _sdir);
			}
		}
			
		double sin = LoopupTable.LoopupTableSin[_sdir];
		double cos = LoopupTable.LoopupTableCos[_sdir];

		
		// Elapsed time since the last server update, capped at 0.01 s per step.
		double dt = (DateTime.Now - _refreshTime).TotalSeconds;
		//1个Frame的误差时间必定小于0.01秒
		dt = dt < 0.01 ? dt : 0.01;
		
		double sx = _sx * narrow_ForFloat;
		double sy = _sy * narrow_ForFloat;
		
		// A negative step was made positive with ab = -1, so the entity moves backwards that many
		// steps, clamped to the screen range after each one.
		for(int i=0; i<step; ++i)
		{
			sx += _v * sin * ab * dt;
			sy += _v * cos * ab * dt;
			sx = Mid(0, sx, Screen_X_Max);
			sy = Mid(0, sy, Screen_Y_Max);
		}
		_x = (int)( sx * enlarge_ForFloat );
		_y = (int)( sy * enlarge_ForFloat );		
	}
	
	protected double Mid(double min, double mid, double max)
	{
		if(mid < min) { return min; }
		else if(mid > max) { return max; }
		return mid;
	}
	
	/// <summary>
	/// 同步移动，并且同步Player对象的坐标
	/// step: 步长
	/// </summary>
	public void Syn_Move(int step = 0)
	{
		// Per-step limit of 200 fixed-point units per unit of server speed on each axis; with _sv
		// = 0 the position does not move toward the server position.
		Int32 Speed = 200 * _sv;
		Int32 x = _x;
		Int32 y = _y;
		for(int i = 0; i < step; ++i)
		{
			if(x < _sx) { x += Math.Min(_sx - x, Speed); }
			else if(x > _sx) { x -= Math.Min(x - _sx, Speed); }
			if(y < _sy) { y += Math.Min(_sy - y, Speed); }
			else if(y > _sy) { y -= Math.Min(y - _sy, Speed); }
		}
		Global.GetInstance.Fairyland.MovePlayer(_UserId, x * narrow_ForFloat, y * narrow_ForFloat, _sv, _sdir);
		_x = x;
		_y = y;
	}


    /// <summary>
    /// Scales the role's position by 10000 to match the fixed-point fields and rounds its speed to
    /// a byte.
    /// </summary>
    public void RefreshEntity()
    {
        var role = RoleController.GetInstance;
        this._x = (int)(role.PosX * 10000.0f);
        this._y = (int)(role.PosY * 10000.0f);
        this._v = (byte)Math.Round(role.MoveSpeed);
        this._dir = (Int16)role.RY;
    }
}
