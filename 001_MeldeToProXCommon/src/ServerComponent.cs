/*
 * Tracks a server component's lifecycle with two flags guarded by lock(this): Initialize sets the
 * first only once, Dispose sets the second only after initialization and only once, and Up is true
 * between the two.
 */
using System;

namespace MeldeTo.ProX.Common {

public abstract class ServerComponent : IServerComponent, IDisposable {

  public IServer Server {
    get { return _svr; }
  }

  public bool Initialized {
    get { return _initialized; }
  }

  public bool Disposed {
    get { return _disposed; }
  }

  public bool Up {
    get { return _initialized && !_disposed; }
  }

  protected IServer _svr = null;
  protected bool _initialized;
  protected bool _disposed;

  public ServerComponent(IServer svr) {
    _svr = svr;
    _initialized = false;
    _disposed = false;
  }

  public virtual void Initialize() {
    lock(this) {
			if (_initialized)
				return;
      _initialized = true;
    }

  }

  public virtual void Dispose() {
    lock(this) {
			if (!_initialized || _disposed)
				return;
      _disposed = true;
    }
  }

}

}
