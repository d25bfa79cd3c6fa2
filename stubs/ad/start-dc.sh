#!/bin/bash
# start-dc.sh - throw-away Samba AD DC (realm SSP.TEST) on 127.0.0.1 for tests. Debian 12 / samba 4.17.
# The project's stand-in for Active Directory (a real AD DC: Samba), reached by the product's own
# System.DirectoryServices code (Mono). Copy of ../shared/ad/start-dc.sh, adapted: the DC's name is fixed
# (SSPDC, not the machine's host name), a computer PC01 and a PSO are seeded. Tests start it themselves (tests/ADLibraryTests.cs).
#
#   ./start-dc.sh [start]   provision + seed (first time only), start, wait until LDAP answers
#   ./start-dc.sh stop      stop it (kill of the PID in $DC_DIR/run/samba.pid - nothing else)
#   ./start-dc.sh status    print PID and defaultNamingContext
#   ./start-dc.sh reset     stop, restore the freshly-seeded snapshot ($DC_DIR.pristine), start (~2 s)
#   ./start-dc.sh wipe      stop and delete $DC_DIR and the snapshot (next start provisions again, ~12 s)
#
# Env: DC_DIR (${TMPDIR:-/tmp}/ssp-dc) REALM (SSP.TEST) DOMAIN (SSP) ADMINPASS ('Passw0rd!x') SEED (1)
#
# Packages needed (apt-get install -y --no-install-recommends ...):
#   samba samba-dsdb-modules samba-vfs-modules samba-ad-provision
#   (winbind, krb5-user, ldb-tools are NOT needed; ldap-utils/ldb-tools only for manual debugging)
#
# Seeded data: users alice/AlicePassw0rd!  bob/BobPassw0rd!  carol/CarolPassw0rd! (carol LOCKED OUT),
#              group HelpDesk = {alice, bob}; computer PC01; lockout threshold 3, min password age 0;
#              password settings object HelpDeskPolicy (precedence 10, min length 10) applied to HelpDesk.
# Scope settings for the product: domain ssp.test, scope DC=ssp,DC=test, DC 127.0.0.1,
#              user SSP\Administrator (or Administrator@ssp.test), password Passw0rd!x.
set -euo pipefail

DC_DIR=${DC_DIR:-${TMPDIR:-/tmp}/ssp-dc}
REALM=${REALM:-SSP.TEST}
DOMAIN=${DOMAIN:-SSP}
ADMINPASS=${ADMINPASS:-'Passw0rd!x'}
SEED=${SEED:-1}
CONF=$DC_DIR/etc/smb.conf
PIDFILE=$DC_DIR/run/samba.pid
LOG=$DC_DIR/log/samba.log
TLS=$DC_DIR/private/tls-loopback
PY=/usr/bin/python3            # samba's python bindings live in the system python, not in pyenv & co.

now() { date +%s.%N; }
since() { awk "BEGIN{printf \"%.1f\", $(now)-$1}"; }

ldap_up() {  # anonymous rootDSE read over ldap://127.0.0.1 using samba's own python ldb bindings
  $PY - <<'EOF' 2>/dev/null
import ldb
l = ldb.Ldb()
l.connect("ldap://127.0.0.1")
print(l.search(base="", scope=ldb.SCOPE_BASE, attrs=["defaultNamingContext"])[0]["defaultNamingContext"][0])
EOF
}

running() { [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; }

stop_dc() {
  if running; then
    local P; P=$(cat "$PIDFILE"); kill "$P"
    for _ in $(seq 1 50); do kill -0 "$P" 2>/dev/null || break; sleep 0.1; done
    kill -0 "$P" 2>/dev/null && kill -9 "$P"
    echo "stopped samba pid $P"
  else
    echo "not running"
  fi
  rm -f "$PIDFILE"
}

start_daemon() {
  mkdir -p "$DC_DIR/run" "$DC_DIR/log"
  # -i: stay in foreground, log to stdout; -M single: one process, one thread.
  # setsid: own session/process group, so a Ctrl-C in the caller's terminal does not reach it.
  setsid samba -i -M single -s "$CONF" >"$LOG" 2>&1 </dev/null 9>&- &
  echo $! >"$PIDFILE"
  local T0; T0=$(now)
  for _ in $(seq 1 600); do
    if ! running; then echo "samba died:"; tail -20 "$LOG"; rm -f "$PIDFILE"; return 1; fi
    if (exec 3<>/dev/tcp/127.0.0.1/389) 2>/dev/null && NC=$(ldap_up); then
      echo "samba pid $(cat "$PIDFILE") up; LDAP 127.0.0.1:389 answers (defaultNamingContext=$NC) after $(since "$T0") s"
      return 0
    fi
    sleep 0.05
  done
  echo "timeout waiting for LDAP"; tail -20 "$LOG"; return 1
}

# one caller at a time: test runs of several processes may call it together
mkdir -p "$(dirname "$DC_DIR")"
exec 9>"$DC_DIR.lock"
flock 9

case "${1:-start}" in
  stop)   stop_dc; exit 0 ;;
  status) if running; then echo "running pid $(cat "$PIDFILE")"; ldap_up || true; exit 0; else echo "not running"; exit 1; fi ;;
  wipe)   stop_dc; rm -rf "$DC_DIR" "$DC_DIR.pristine"; echo "wiped $DC_DIR"; exit 0 ;;
  reset)
    stop_dc
    if [ -d "$DC_DIR.pristine" ]; then
      rm -rf "$DC_DIR"; cp -a "$DC_DIR.pristine" "$DC_DIR"; echo "restored $DC_DIR from snapshot"
    else
      rm -rf "$DC_DIR"
    fi ;;
  start) ;;
  *) echo "usage: $0 [start|stop|status|reset|wipe]"; exit 2 ;;
esac

command -v samba >/dev/null || { echo "samba not installed: apt-get install -y --no-install-recommends samba samba-dsdb-modules samba-vfs-modules samba-ad-provision"; exit 1; }
if running; then echo "already running pid $(cat "$PIDFILE")"; ldap_up; exit 0; fi

FIRST=0
if [ ! -f "$CONF" ]; then
  FIRST=1
  echo "provisioning $REALM into $DC_DIR ..."
  mkdir -p "$DC_DIR"
  T0=$(now)
  # server services: only what an LDAP client needs (the default list includes winbindd and s3fs;
  # without the winbind package the default list makes samba exit at once).
  samba-tool domain provision \
    --realm="$REALM" --domain="$DOMAIN" --server-role=dc --dns-backend=NONE --host-name=sspdc \
    --adminpass="$ADMINPASS" --use-rfc2307 --host-ip=127.0.0.1 \
    --targetdir="$DC_DIR" \
    --option="netbios name=SSPDC" \
    --option="interfaces=127.0.0.1" \
    --option="bind interfaces only=yes" \
    --option="server services=ldap cldap kdc rpc" \
    --option="pid directory=$DC_DIR/run" \
    --option="ncalrpc dir=$DC_DIR/run/ncalrpc" \
    --option="winbindd socket directory=$DC_DIR/run/winbindd" \
    --option="ntp signd socket directory=$DC_DIR/run/ntp_signd" \
    --option="log file=$DC_DIR/log/log.%m" \
    >"$DC_DIR/provision.log" 2>&1 || { tail -30 "$DC_DIR/provision.log"; exit 1; }
  echo "provisioned in $(since "$T0") s"

  # provision silently drops this one from the generated smb.conf, so add it by hand.
  # "no" = allow LDAP simple binds on plain port 389. Mono's System.DirectoryServices can ONLY do
  # simple binds and never uses TLS, so without this every Mono bind fails with
  # "Strong Authentication Required / BindSimple: Transport encryption required."
  sed -i '/^\[global\]/a\	ldap server require strong auth = no' "$CONF"

  # LDAPS/StartTLS certificate for localhost / 127.0.0.1 / sspdc.ssp.test from a private CA
  # (samba's auto-generated one only names <HOST>.<realm>). Trust for clients:
  #   OpenLDAP tools: LDAPTLS_CACERT=$TLS/ca.pem     Mono: HOME=<dir> cert-sync --user $TLS/ca.pem
  # Mono checks DNS names only, so connect to "localhost", not 127.0.0.1.
  if command -v openssl >/dev/null; then
    mkdir -p "$TLS"
    ( cd "$TLS"
      openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=SSP Test Root CA" -keyout ca.key -out ca.pem 2>/dev/null
      openssl req -newkey rsa:2048 -nodes -subj "/CN=sspdc.ssp.test" -keyout key.pem -out cert.csr 2>/dev/null
      printf 'subjectAltName=DNS:localhost,DNS:sspdc,DNS:sspdc.ssp.test,IP:127.0.0.1\nextendedKeyUsage=serverAuth\nbasicConstraints=CA:FALSE\nkeyUsage=digitalSignature,keyEncipherment\n' >ext.cnf
      openssl x509 -req -in cert.csr -CA ca.pem -CAkey ca.key -CAcreateserial -days 3650 -out cert.pem -extfile ext.cnf 2>/dev/null
      chmod 600 key.pem ca.key     # samba refuses a private key readable by others
      # fixed RFC 7919 DH group: without a "tls dh params file" samba generates DH params at every
      # start, which costs 0.5-3 s of CPU (random); with it the DC is listening ~0.2 s after exec.
      openssl genpkey -genparam -algorithm DH -pkeyopt group:ffdhe2048 -out dh.pem 2>/dev/null )
    sed -i "/^\[global\]/a\\	tls enabled = yes\n\ttls keyfile = $TLS/key.pem\n\ttls certfile = $TLS/cert.pem\n\ttls cafile = $TLS/ca.pem\n\ttls dh params file = $TLS/dh.pem" "$CONF"
  fi

  if [ "$SEED" = 1 ]; then
    # offline: samba-tool with -s writes sam.ldb directly (also works while samba runs)
    st() { samba-tool "$@" -s "$CONF" >/dev/null; }
    st domain passwordsettings set --account-lockout-threshold=3 --min-pwd-age=0
    st user create alice 'AlicePassw0rd!' --given-name=Alice --surname=Anders  --mail-address=alice@ssp.test
    st user create bob   'BobPassw0rd!'   --given-name=Bob   --surname=Builder --mail-address=bob@ssp.test
    st user create carol 'CarolPassw0rd!' --given-name=Carol --surname=Cooper  --mail-address=carol@ssp.test
    st group add HelpDesk
    st group addmembers HelpDesk alice,bob
    st computer create PC01 --description="seeded workstation"
    st domain passwordsettings pso create HelpDeskPolicy 10 --min-pwd-length=10
    st domain passwordsettings pso apply HelpDeskPolicy HelpDesk
    echo "seeded alice, bob, carol; group HelpDesk={alice,bob}; computer PC01; PSO HelpDeskPolicy on HelpDesk; lockout threshold 3"
  fi
fi

start_daemon

if [ "$FIRST" = 1 ] && [ "$SEED" = 1 ]; then
  # lock carol out the real way: 3 failed NTLM binds (lockoutTime can't be set to non-zero directly)
  $PY - "$CONF" <<'EOF' 2>/dev/null
import sys
from samba.credentials import Credentials, DONT_USE_KERBEROS
from samba.samdb import SamDB
from samba.param import LoadParm
lp = LoadParm(); lp.load(sys.argv[1])
for i in range(3):
    c = Credentials(); c.guess(lp); c.set_domain(lp.get("workgroup")); c.set_username("carol")
    c.set_password("wrong-%d" % i); c.set_kerberos_state(DONT_USE_KERBEROS)
    try: SamDB(url="ldap://127.0.0.1", credentials=c, lp=lp)
    except Exception: pass
EOF
  echo "carol locked out: $(samba-tool user show carol -s "$CONF" 2>/dev/null | grep -i '^lockoutTime')"
  # snapshot of the freshly seeded directory for fast "reset"
  stop_dc >/dev/null
  rm -rf "$DC_DIR.pristine"; cp -a "$DC_DIR" "$DC_DIR.pristine"; rm -f "$DC_DIR.pristine/run/samba.pid"
  echo "snapshot saved to $DC_DIR.pristine"
  start_daemon
fi
