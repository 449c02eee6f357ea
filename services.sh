# Sourced by start.sh and test.sh: starts MariaDB, fastcgi-mono-server4 and nginx for one copy of
# the site and stops what it started when the calling script exits.
# start_services RUN_DIR APP_ROOT DB_PORT FASTCGI_PORT WEB_PORT
PIDS=()
stop_services() {
  for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null; done
  wait 2>/dev/null
}
trap stop_services EXIT
trap 'exit 130' INT TERM

start_services() {
  local run=$(realpath "$1") app=$(realpath "$2") db_port=$3 fcgi_port=$4 web_port=$5
  local data=$run/mariadb new=
  mkdir -p "$run" "$app/Content/hole-images" "$app/Content/hole-videos" "$app/Temp" "$app/Logs"
  if [ ! -d "$data/mysql" ]; then
    mariadb-install-db --user=root --datadir="$data" --auth-root-authentication-method=normal > "$run/mariadb-install.log" 2>&1
    new=1
  fi
  mariadbd --user=root --datadir="$data" --socket="$data/sock" --port="$db_port" --bind-address=127.0.0.1 \
    --log-error="$run/mariadb.log" &
  PIDS+=($!)
  for i in $(seq 60); do mariadb-admin --socket="$data/sock" -uroot ping > /dev/null 2>&1 && break; sleep 1; done
  if [ -n "$new" ]; then
    mariadb --socket="$data/sock" -uroot -e "CREATE DATABASE cylatec"
    for f in db/*.sql; do mariadb --socket="$data/sock" -uroot cylatec < "$f"; done
  fi

  MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$app" /socket=tcp:127.0.0.1:"$fcgi_port" \
    > "$run/fastcgi.log" 2>&1 &
  PIDS+=($!)

  cat > "$run/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/nginx-body;
  fastcgi_temp_path $run/nginx-fastcgi;
  client_max_body_size 200m;
  server {
    listen 127.0.0.1:$web_port;
    root $app;
    location / {
      fastcgi_pass 127.0.0.1:$fcgi_port;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
  nginx -c "$run/nginx.conf" &
  PIDS+=($!)
  # The first request compiles the views: wait until the login page answers.
  for i in $(seq 120); do curl -sf "http://127.0.0.1:$web_port/" > /dev/null && return 0; sleep 1; done
  echo "the site did not answer on port $web_port; see $run" >&2
  return 1
}
